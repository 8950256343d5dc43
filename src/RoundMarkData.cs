using System;
using System.Collections.Generic;

public class RoundMarkData
{
	public int Round;
	public bool IsMarked;
	public readonly List<MarkData> Marks = new List<MarkData>();

	public void Reset(int roundNum = -404, bool isMarked = false) {
#if (UNITY_EDITOR) 
        throw new AccessViolationException("RoundMarkData.Reset is hotfix");
#endif

        Marks?.Clear();
        this.IsMarked = isMarked;
		if (roundNum > -404) {
			this.Round = roundNum;
		}
	}

	public void Add(MarkData mark) {
#if (UNITY_EDITOR) 
        throw new AccessViolationException("RoundMarkData.Add is hotfix");
#endif

		Marks?.Add(mark);
	}
	
	public void MarkHandle(int id, RoundMarkLoopDelegate markLoopDelegate, MarkData markData = null) {
#if (UNITY_EDITOR) 
        throw new AccessViolationException("RoundMarkData.MarkHandle is hotfix");
#endif

		if (markData == null) {
			return;
		}
		
		if (!IsMarked) {
			if (!markData.userId.Equals(id)) {
				Add(markData);
				return;
			}

			IsMarked = true;

			if (Marks.Count > 0) {
				foreach (var mark in Marks) {
					markLoopDelegate?.Invoke(mark);
				}

				Marks.Clear();
			}
		}
		
		markLoopDelegate?.Invoke(markData);

	}
}
