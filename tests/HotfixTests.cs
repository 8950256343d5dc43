/*
 * Tests the Lua hotfix loader, the asset download manager, the per-user archive and the image
 * cache against TestApp's server. BuildPatch writes a patch folder of encrypted Lua scripts with
 * their MD5s and a "cc" config. HotfixControl.FixBugs, given a zip URL and an app version, checks
 * and runs that folder. The first two tests show that FixBugs answers from a folder already on
 * disk with no download, while the third shows that it downloads and unzips the zip when the
 * folder is absent. The patched method is UnityCallOtherPlatform.GetMarketName, so each test
 * compares its value before the patch, after it and after disposal.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Avatar.DownloadPlugin;
using Avatar.DownloadPlugin.Utils;
using HotFix;
using UnityEngine;
using Xunit;

public class HotfixTests
{
    // The key HotfixControl's loader decrypts with, passed to EncryptDES as the builder passes its key
    // (HotTest1Control's own placeholder key "CHANGEME" does not match the loader's).
    private const string PatchKey = "DES_KEY_";

    /// <summary>
    /// The main script loads PatchPlatform and calls apply, which replaces GetMarketName with a Lua
    /// function; the dispose script passes nil to take the replacement back.
    /// </summary>
    private const string MainScript = "local platform = require 'PatchPlatform'\nplatform.apply()\n";
    private const string PlatformScript =
        "local M = {}\n" +
        "function M.apply()\n" +
        "    xlua.hotfix(CS.UnityCallOtherPlatform, 'GetMarketName', function() return 'market-from-lua' end)\n" +
        "end\n" +
        "return M\n";
    private const string DisposeScript = "xlua.hotfix(CS.UnityCallOtherPlatform, 'GetMarketName', nil)\n";

    // Builds a patch folder the way HotTest1Control.Package does: each script encrypted with
    // UEncryptUtility, its MD5 taken from the encrypted file, the PatchCfg written as "cc".
    private static string BuildPatch(string dir, string ver)
    {
        // Removes the folder from any earlier run so that no stale script stays next to the new
        // ones.
        if (Directory.Exists(dir))
        {
            HotUtility.DeleteFileOrDirectory(dir);
        }
        Directory.CreateDirectory(dir);
        var cfg = new PatchCfg
        {
            ver = ver,
            main = Script(dir, "PatchMain", MainScript),
            dispose = Script(dir, "PatchDispose", DisposeScript),
            patchList = new List<PatchData> { Script(dir, "PatchPlatform", PlatformScript) }
        };
        // The config is written with JsonUtility under the file name "cc".
        File.WriteAllText(Path.Combine(dir, "cc"), JsonUtility.ToJson(cfg));
        return dir;
    }

    private static PatchData Script(string dir, string name, string text)
    {
        var path = Path.Combine(dir, name + ".lua");
        File.WriteAllText(path, UEncryptUtility.EncryptDES(text, PatchKey));
        // The MD5 is taken from the encrypted file on disk, so a script rewritten after the build
        // no longer matches it.
        return new PatchData { name = name, md5 = UEncryptUtility.FindMD5TextWithFile(path) };
    }

    private static HotfixControl NewControl(out GameObject go)
    {
        go = new GameObject("Hotfix");
        return go.AddComponent<HotfixControl>();
    }

    [Fact]
    public void FixBugsRunsThePatchAndThePatchedMethodRunsLuaUntilDisposed()
    {
        using var app = new TestApp();
        BuildPatch(Path.Combine(HotUtility.CreateScriptDir(), "hotfix_lua_test"), Application.version);
        // The unpatched value is recorded so the tests can check that disposal or a refused patch
        // leaves it as it was.
        var market = UnityCallOtherPlatform.GetMarketName();

        var control = NewControl(out var go);
        string result = null;
        // Nothing is uploaded here; the folder is already on disk, so the callback has answered by
        // the time FixBugs returns.
        control.FixBugs(app.Server.HttpUrl + "files/hotfix_lua_test.zip", Application.version, r => result = r);
        Assert.Equal("拉取信息成功~", result);
        Assert.Equal("market-from-lua", UnityCallOtherPlatform.GetMarketName());

        // Disabling the control runs the patch's dispose script, which takes the hotfix back.
        go.SetActive(false);
        Assert.Equal(market, UnityCallOtherPlatform.GetMarketName());
        // Destroys the GameObject so the control does not outlive the test.
        Object.DestroyImmediate(go);
    }

    [Fact]
    public void FixBugsRefusesAPatchForAnotherVersionOrWithAChangedScript()
    {
        using var app = new TestApp();
        var control = NewControl(out _);
        var root = HotUtility.CreateScriptDir();
        var market = UnityCallOtherPlatform.GetMarketName();

        // A patch made for another app version is refused and its folder removed.
        BuildPatch(Path.Combine(root, "old_patch"), "0.9.0");
        string result = null;
        control.FixBugs("patches/old_patch.zip", Application.version, r => result = r);
        Assert.Equal("拉取信息失败~", result);
        Assert.False(Directory.Exists(Path.Combine(root, "old_patch")));
        Assert.Equal(market, UnityCallOtherPlatform.GetMarketName());

        // A script changed after the patch was built fails its MD5 check.
        var dir = BuildPatch(Path.Combine(HotUtility.CreateScriptDir(), "changed_patch"), Application.version);
        // Rewrites the script after its MD5 was recorded in the config.
        File.WriteAllText(Path.Combine(dir, "PatchPlatform.lua"),
            UEncryptUtility.EncryptDES(PlatformScript.Replace("market-from-lua", "changed"), PatchKey));
        result = null;
        control.FixBugs("patches/changed_patch.zip", Application.version, r => result = r);
        Assert.Equal("拉取信息失败~", result);
        Assert.Equal(market, UnityCallOtherPlatform.GetMarketName());
    }

    [Fact]
    public void FixBugsDownloadsAndUnzipsAPatchItDoesNotHave()
    {
        using var app = new TestApp();
        // Packed as HotTest1Control.Package packs it, then put on the server's file storage.
        var dir = BuildPatch(Path.Combine(HotUtility.CreateScriptDir(), "hotfix_lua_test"), Application.version);
        var zip = Path.Combine(Application.temporaryCachePath, "hotfix_lua_test.zip");
        ZipFileUtil.CreateZipFromDirectory(dir, zip);
        // Deletes the whole script directory, so FixBugs has to download and unzip the patch.
        HotUtility.DeleteFileOrDirectory(HotUtility.CreateScriptDir());
        using (var http = new HttpClient())
        {
            // Stores the zip on the test server under the key that the files/ URL below serves.
            http.PostAsync(app.Server.HttpUrl + "upload?key=hotfix_lua_test.zip", new ByteArrayContent(File.ReadAllBytes(zip))).Result.EnsureSuccessStatusCode();
        }

        var control = NewControl(out _);
        var results = new List<string>();
        // Results are collected in a list, and the wait lasts until the success message is among
        // them.
        control.FixBugs(app.Server.HttpUrl + "files/hotfix_lua_test.zip", Application.version, r => results.Add(r));
        app.RunUntil(() => results.Contains("拉取信息成功~"));
        Assert.Equal("market-from-lua", UnityCallOtherPlatform.GetMarketName());
        // The unzipped folder, with its config, is back on disk.
        Assert.True(File.Exists(Path.Combine(dir, "cc")));
    }

    [Fact]
    public void ArchiveKeepsKeysAcrossAReopenAndAppendsToAnExistingKey()
    {
        using var app = new TestApp();
        // As AppUtils.InitApp does after login: the user's folder under persistentDataPath.
        URLMap.Clear();
        // Sets the user folder name, which ArchiveUrl is built from.
        URLMap.RootFolderName = "10001";
        Directory.CreateDirectory(URLMap.ArchiveUrl);
        try
        {
            var archive = new ArchiveManager("ChatModel.data");
            // With true the value replaces what the key held; the later call with false appends to
            // the existing value.
            archive.SetThing("gift", new JSONObject("[{\"id\":1}]"), true);
            archive.SetThing("upload_phone_time", new JSONObject(5), true);
            archive.SetThing("upload_phone_time", new JSONObject(6), false);
            // The three-argument SetThing adds a sub-key to an object kept under "friends".
            archive.SetThing("friends", "u2", new JSONObject("{\"n\":1}"));
            archive.SetThing("friends", "u3", new JSONObject("{\"n\":2}"));
            archive.SetThing("tmp", new JSONObject(1), true);
            archive.DeleteKey("tmp");

            // A new ArchiveManager on the same file reads back what the first one stored.
            var reopened = new ArchiveManager("ChatModel.data");
            Assert.Equal("[{\"id\":1}]", reopened.GetThing("gift").ToString());
            // Appending to a single value makes a two-item array, old value first.
            Assert.True(reopened.GetThing("upload_phone_time").IsArray);
            Assert.Equal("[5,6]", reopened.GetThing("upload_phone_time").ToString());
            Assert.Equal("{\"u2\":{\"n\":1},\"u3\":{\"n\":2}}", reopened.GetThing("friends").ToString());
            Assert.False(reopened.HasKey("tmp"));
            Assert.Null(reopened.GetThing("tmp"));
        }
        finally
        {
            // Resets URLMap so the user folder does not carry over into other tests.
            URLMap.Clear();
        }
    }

    /// <summary>
    /// Posts the bytes under the given key and content type and returns the URL that serves them
    /// back.
    /// </summary>
    private static string Upload(TestApp app, string key, string contentType, byte[] data)
    {
        using var http = new HttpClient();
        var body = new ByteArrayContent(data);
        body.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
        http.PostAsync(app.Server.HttpUrl + "upload?key=" + key, body).Result.EnsureSuccessStatusCode();
        return app.Server.HttpUrl + "files/" + key;
    }

    /// <summary>
    /// Starts a download and waits for its callback to answer.
    /// </summary>
    private static ResDownloadResult DownFile(TestApp app, string url)
    {
        ResDownloadResult result = null;
        AssetDownloadManager.Instance.DownFile(new FreeDownloadData(url), r => result = r);
        app.RunUntil(() => result != null);
        return result;
    }

    [Fact]
    public void DownFileSavesTheFileUnderItsUrlHashAndReusesIt()
    {
        using var app = new TestApp();
        var data = new byte[300000];
        // A fixed seed gives the same 300000 bytes on every run.
        new System.Random(7).NextBytes(data);
        var url = Upload(app, "thumb/big.jpg", "image/jpeg", data);

        var result = DownFile(app, url);
        Assert.Equal(ResDownloadState.Finished, result.DownloadState);
        // The file is saved in the cache folder for AssetType.Other, named by the MD5 of its URL.
        Assert.Equal(Path.Combine(AssetType.Other.FindCacheDir(), SecurityUtility.Md5Sum(url)), result.FullName);
        Assert.Equal(data, File.ReadAllBytes(result.FullName));

        // A file already on disk is reported finished without a new request.
        app.Server.State.Files.Remove("thumb/big.jpg");
        result = null;
        AssetDownloadManager.Instance.DownFile(new FreeDownloadData(url), r => result = r);
        Assert.NotNull(result);
        Assert.Equal(ResDownloadState.Finished, result.DownloadState);
    }

    [Fact]
    public void DownFileReportsAMissingFileAsAnErrorAndRaisesResNotFound()
    {
        using var app = new TestApp();
        var url = app.Server.HttpUrl + "files/thumb/none.jpg";
        var notFound = new List<object>();
        // Collects the first parameter of every resource-not-found event, which is expected to be
        // the URL.
        MsgMgr.EventListenerDelegate listener = evt => notFound.Add(evt.Params[0]);
        MsgMgr.AddListener(UIEventID.AvatarResNotFound, listener);
        try
        {
            var result = DownFile(app, url);
            Assert.Equal(ResDownloadState.Error, result.DownloadState);
            // A failed download leaves no file in the cache.
            Assert.False(File.Exists(Path.Combine(AssetType.Other.FindCacheDir(), SecurityUtility.Md5Sum(url))));
            Assert.Contains(url, notFound);
        }
        finally
        {
            // Removes the listener so it does not stay registered after the test.
            MsgMgr.RemoveListener(UIEventID.AvatarResNotFound, listener);
        }
    }

    [Fact]
    public void ImageCacheKeepsTheRecentImagesAndReloadsEvictedOnesFromDisk()
    {
        using var app = new TestApp();
        // As AppUtils.InitApp does after login: the user's image cache folder.
        URLMap.Clear();
        URLMap.RootFolderName = "10001";
        Directory.CreateDirectory(URLMap.ImageCacheUrl);
        try
        {
            var images = MonoSingleton<ImageResManager>.Instance;
            // Limits the image cache to 5 MB.
            Assert.True(LRUCacheManager.SetImageCacheSize(5 * 1024 * 1024));
            // 512 x 512 RGBA: 1 MB each in the cache.
            var png = new Texture2D(512, 512).EncodeToPNG();
            var urls = new List<string>();
            // Uploads eleven copies of the same picture under different keys, so that each has its
            // own URL.
            for (int i = 1; i <= 11; i++)
            {
                urls.Add(Upload(app, "img/" + i + ".png", "image/png", png));
            }

            void Load(string url)
            {
                string loaded = null;
                images.Load(url, path => loaded = path, LRUCacheGCLevel.High);
                app.RunUntil(() => loaded != null);
            }

            for (int i = 0; i < 10; i++)
            {
                Load(urls[i]);
            }
            // Ten images (10 MB) are all kept: nothing is evicted below ten entries.
            Assert.All(urls.GetRange(0, 10), url => Assert.NotNull(images.GetTexture2D(url)));

            // Reading image 1 makes it the most recent; the 11th then evicts from the least recent
            // until the cache is under its limit again.
            Assert.NotNull(images.GetTexture2D(urls[0]));
            Load(urls[10]);
            // After the 11th load the cache holds 11 MB. Evicting the seven least recent (images 2
            // to 8) brings it to 4 MB; stopping after six would leave 5 MB, which is not under the
            // limit.
            Assert.All(urls.GetRange(1, 7), url => Assert.Null(images.GetTexture2D(url)));
            Assert.All(new[] { urls[8], urls[9], urls[0], urls[10] }, url => Assert.NotNull(images.GetTexture2D(url)));

            // An evicted web image comes back from the disk cache without the server.
            app.Server.State.Files.Remove("img/2.png");
            Load(urls[1]);
            Assert.Equal(512, images.GetTexture2D(urls[1]).width);
        }
        finally
        {
            URLMap.Clear();
        }
    }
}
