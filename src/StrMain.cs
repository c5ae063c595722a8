using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hit box data for one motion, with rectangle corners given as (AX1,AY1) to (AX2,AY2).
/// </summary>
public class strCol		// 플레이어 정보
{
	public int Motion;		// 모션번호
	public int ATT;			// 공격종류
	public int AX1;			// 충돌영역 X축 사각형 시작
	public int AY1;			// 충돌영역 Y축 사각형 시작
	public int AX2;			// 충돌영역 X축 사각형 끝
	public int AY2;			// 충돌영역 Y축 사각형 끝
	public int SAVEATT;		// 공격종류, 마지막 모션의 공격력을 여기다저장, 본모션은 공격력이 70 
};

public class StrMain	// 캐릭터 모션 파일
{
	public List<strCol> m_ColList = new List<strCol>();
	
};
