// Stand-in for the app's servers: the art downloads (game packs, face editor items, outfit items, gifts, actions, photo scenes, videos, the app package) as blank placeholder files.
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace StubServer
{
    public sealed partial class Server
    {
        // a bundle file: the AssetBundle stand-in loads any file that exists as a blank bundle holding the assets its
        // text names, one a line
        private static readonly byte[] Bundle = Encoding.ASCII.GetBytes("placeholder");

        /// <summary>A zip of the named entries (name, content).</summary>
        private static byte[] Zip(params (string name, byte[] data)[] entries)
        {
            using var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
            {
                foreach (var (name, data) in entries)
                {
                    using var s = zip.CreateEntry(name).Open();
                    s.Write(data, 0, data.Length);
                }
            }
            return ms.ToArray();
        }

        /// <summary>URL of a kept file, or "" when there is none.</summary>
        private string FileUrl(string key) => State.Files.ContainsKey(key) ? HttpUrl + "files/" + key : "";

        private long FileSize(string key) => State.Files.TryGetValue(key, out var f) ? f.Data.Length : 0;

        /// <summary>The placeholder files the download URLs point at; made once at start.</summary>
        private void MakePlaceholders()
        {
            // the games' shared UI pack: the manifest and the public bundles ConstData.SetGameABLocalPath names
            State.Files["game/commonui.zip"] = Placeholder(Zip(("manifest", Bundle), ("publicoldgame", Bundle), ("publicnewgame", Bundle)));
            foreach (var g in Games)
            {
                // each game's UI pack holds its own bundle (UIABConfig.ABName); the map packs what UI_LoadingMapPanel.MeshMapData opens
                State.Files[$"game/{g.id}/ui.zip"] = Placeholder(Zip((GameBundle(g.id), Bundle)));
                foreach (var prefix in new[] { "", "ready" })
                {
                    State.Files[$"game/{g.id}/{prefix}base.zip"] = Placeholder(Zip(("base/gamebase", Bundle)));
                    State.Files[$"game/{g.id}/{prefix}map.zip"] = Placeholder(Zip(("map/gamemap", Bundle),
                        ("map/Mapdata.json", Encoding.UTF8.GetBytes("[{\"id\":1,\"source\":\"map1.json\",\"name\":\"map1\"}]")),
                        ("map/map1.json", Encoding.UTF8.GetBytes("{\"MaterialBakerNameList\":[],\"LightPrefabList\":[],\"AirWallList\":[],\"PrefabList\":[]}"))));
                }
            }
            // the running game's tables (LoadingMapCtrl.SaveDownloadedData): NewGameConfig row 1 with the vectors and
            // transforms its controls parse, and an empty animation event table; the game config zip is opened by nothing
            var newGameConfig = "[{\"id\":1,\"CameraStartPos\":\"0,3,-5\",\"CameraStartRotate\":\"20,0,0\",\"RayPosition\":\"0,1,0\","
                + "\"ManHugMan\":\"0,0,0.3,0,180,0,1,1,1\",\"ManHugWoman\":\"0,0,0.3,0,180,0,1,1,1\",\"WomanHugMan\":\"0,0,0.3,0,180,0,1,1,1\","
                + "\"WomanHugWoman\":\"0,0,0.3,0,180,0,1,1,1\",\"EffectPointInfo\":\"0,2,0,0,0,0,1,1,1\",\"TipsPointInfo\":\"0,2.2,0,0,0,0,1,1,1\"}]";
            State.Files["game/8/readyconfig.zip"] = Placeholder(Zip(("NewGameConfig.json", Encoding.UTF8.GetBytes(newGameConfig))));
            State.Files["game/8/config.zip"] = Placeholder(Zip());
            State.Files["game/8/animconfig.zip"] = Placeholder(Zip(("RunningAnimationEventConfig.json", Encoding.UTF8.GetBytes("[]"))));
            // a face editor item is a texture (a picture as the blank one)
            foreach (var c in HeadCategories)
                if (c.cateType == 1)
                    for (int i = 1; i <= 2; i++) State.Files[$"head/{c.id * 100 + i}.png"] = State.Files[BlankKey];
            // an outfit item is a part package: its config "cc" naming the bundle and the part prefab in it, whose name's middle
            // is the clothes key (PartResData.ConvertClothesToPartType)
            foreach (var (id, key) in MaterialGroups.SelectMany(g => g.items))
                State.Files[$"material/{id}.zip"] = Placeholder(Zip(("cc", Encoding.UTF8.GetBytes($"{{\"file\":\"part\",\"prefabList\":[{{\"name\":\"outfit_{key}_{id}\",\"combineType\":1}}]}}")), ("part", Bundle)));
            // a gift is one bundle (NrAssetBundleService loads the folder's first file) holding the gift's GameObject,
            // the first asset of it that PlayGiftLogic shows
            foreach (var g in Gifts) State.Files[$"gift/{g.id}.zip"] = Placeholder(Zip(("gift", Encoding.ASCII.GetBytes("gift" + g.id))));
            // an action: its config "cc" (ActionPackage.IsSupportAction) naming a body bundle for every gender, whose
            // controller plays on the Animator's int "action" (AvatarActionObject.SetByConfig: BodyKey, BodyValue), and
            // the frame the chat captures (captureFrameNum)
            static byte[] ActionPack(int type)
            {
                var data = "{\"prefab\":\"body\",\"key\":\"action\",\"value\":1" + (type == 1 ? ",\"captureFrameNum\":15}" : "}");
                var pair = "{\"captureFrameNum\":15,\"dataList\":[" + data + "," + data + "]}";
                var body = type == 1 ? $"\"A\":{data},\"B\":{data}" : $"\"AsAm\":{pair},\"AsBm\":{pair},\"BsAm\":{pair},\"BsBm\":{pair}";
                var cc = $"{{\"animType\":{type},\"body\":{{\"file\":\"body\",{body}}}}}";
                return Zip(("cc", Encoding.UTF8.GetBytes(cc)), ("body", Bundle));
            }
            foreach (var a in Actions) State.Files[$"action/{a.id}.zip"] = Placeholder(ActionPack(a.type));
            // a photo scene's package is an action package of its kind: two persons for a double scene (type 2), else
            // one, which each member of a group room (type 3) dances (UI_TakePhotoRoomPanel.Play)
            foreach (var s in Scenes) State.Files[$"scene/{s.id}.zip"] = Placeholder(ActionPack(s.type == 2 ? 2 : 1));
            // the scenes' music (SceneInfo's audioUrl)
            State.Files["scene/music.aac"] = Placeholder(Bundle);
            foreach (var g in Games) State.Files[$"video/{g.id}.mp4"] = Placeholder(Bundle);
            foreach (var s in Scenes) State.Files[$"video/scene{s.id}.mp4"] = Placeholder(Bundle);
            // the package an update offer downloads
            State.Files["app/update.apk"] = Placeholder(Bundle);
        }

        // the asset downloads unpack by the reply's content type (SingleDownOperation.FindContentType): a zip starts with "PK"
        private static StoredFile Placeholder(byte[] data) => new StoredFile { ContentType = data[0] == 'P' ? "application/zip" : "application/octet-stream", Data = data };

        private static string GameBundle(int gId)
        {
            switch (gId)
            {
                case 1: return "beast";
                case 2: return "gobang";
                case 3: return "mine";
                case 6: return "billiard";
                case 8: return "running";
                default: return "snowballfight";
            }
        }
    }
}
