/// <summary>
/// Chat message kinds, numbered without gaps from First = 0 to Time = 13.
/// </summary>
public enum ChatType
{
    First = 0,
    Text = 1,
    Image = 2,
    Voice = 3,
    Video = 4,
    Gift = 5,
    Game = 6, //类型,
    PhotoRoom = 7, //是合影空间数据
    VisitingCard = 8, //是名片
    ModelAnimation = 9,
    GameChatMsg = 10, //在游戏中的聊天
    ImportantNotice = 11, //重要通知
    CreateGroup = 12,
    Time = 13
}
