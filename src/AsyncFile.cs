using System;

/// <summary>
/// 던전 작업 실행 전 또는 후에 사용하는
/// 비동기 작업 객체의 클래스
/// UI 처리 전은 여기서 처리할 수 있지만,
/// 던전 처리 완료 후 관련 UI 처리는 별도로 해야함
/// </summary>
public class AsyncFile 
{
    /// <summary>
    /// 던전 단위로 비동기 작업 처리하는 함수에 관한 delegate
    /// </summary>
    /// <param name="toDungeonId">목표 던전 ID</param>
    /// <param name="callback">목표 던전 처리 후 자동 실행 함수</param>
    public delegate void DelegateFunc(long toDungeonId, Action<bool, DungeonDef, long> callback);
}
