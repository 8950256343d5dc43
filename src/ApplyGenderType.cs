public enum ApplyGenderType
{
    NotSurport = 0, //不支持类型
    Boy = 1, //男
    Girl = 2, //女
    Both = 3
}
