using UnityEngine;

/// <summary>
/// 存档管理器 单例模式
/// </summary>
public class ArchivesManager : SingletonOfMono<ArchivesManager>
{

}
