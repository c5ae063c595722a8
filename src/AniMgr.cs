/*
 * Loads sprite animation data from a binary TextAsset and steps through it. The data is a list of
 * frames, each a list of motions holding an image number, draw offsets and a hold time. Callers
 * pick a frame index each tick with _Ani or an _end_motion overload. These share the Now2,
 * Now_Motion and Ani_cnt state, so one manager plays one frame at a time. The Draw methods then
 * read the current motion through GetMotion, load its texture from Resources and place the given
 * Transform. Until AniLoad has run, every lookup finds nothing and the calls return early.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StrMotion
{
	public		int	Motion;
	public		int	JX;
	public		int	JX2;
	public		int	JY;
	public		int	REAL_NO;
	/// <summary>
	/// Extra ticks a motion is held. The advance test fires on the call after Ani_cnt passes this
	/// value, so 2 keeps the motion for 4 calls.
	/// </summary>
	public		int	Ani_Time;
	public		int	BAN;
};

public class StrFrame
{
	/// <summary>
	/// Inclusive index of the last motion. Stepping past it wraps to 0 in _Ani and stops there in
	/// _end_motion.
	/// </summary>
	public		int	Ani_Last;
	public		List<StrMotion>	m_MotionList = new List<StrMotion>();		/* 프레임1 안에 모션들 */
};

public class AniMgr {
	private int Total_Frame;												/* 모션 전체 갯수 */
	private int LoadAni;													/* 모션 연결 최대값 */
	private int Now_Frame;													/* 현재 프레임 */
	private string		m_szFilePath;
	public		int Ani_cnt;												/* Ani_cnt<Ani_Time 지연 시간 */
	private	int	Now_Motion;													/* 프레임1 에서 모션 10개중에 지금 어떤 모션인지 */
	/// <summary>
	/// Index of the frame Now_Motion belongs to. GetMotion reads from it, and _Ani or _end_motion
	/// reset Now_Motion and Ani_cnt to 0 whenever a different frame is requested.
	/// </summary>
	private int Now2;
	
	private int	JUMP;
	/* 그림 그리기 */
	public	List<StrFrame>	m_FrameList = new List<StrFrame>();

	private void Awake()
	{
		Total_Frame		= 0;
		Now_Frame		= 0;
		Ani_cnt 		= 0;
		Now2			= 0;
		JUMP			= 0;
	}
	
	/* 모션 읽기 */
	private StrMotion		GetMotion()
	{
		return GetMotion(Now2, Now_Motion);
	}
	/// <summary>
	/// Returns null rather than throwing for an out-of-range frame or motion index, and also for a
	/// negative image number, so callers treat null as nothing to show.
	/// </summary>
	private StrMotion		GetMotion(int p_iFrame, int p_iMotion)
	{
		if (p_iFrame < 0 || p_iFrame >= m_FrameList.Count)
			return null;
		if (p_iMotion < 0 || p_iMotion >= m_FrameList[p_iFrame].m_MotionList.Count)
			return null;
		StrMotion pMotion = m_FrameList[p_iFrame].m_MotionList[p_iMotion];
		if (pMotion.Motion < 0)
			return null;
		
		return pMotion;
	}
	public int		GetJX()
	{
		StrMotion pMotion = GetMotion();
		if (pMotion != null)
			return pMotion.JX;
		return 0;
	}
	public int		GetJY()
	{
		StrMotion pMotion = GetMotion();
		if (pMotion != null)
			return pMotion.JY;
		return 0;
	}
	private void Release()
	{
		for (int i = 0; i < m_FrameList.Count; i++)
		{
			m_FrameList.RemoveAt(i);
		}
		m_FrameList.Clear();
	}
	public void _Init()
	{
		Now_Motion	= 0;
		Ani_cnt		= 0;
	}
	private void _Init(int istart)
	{
		Now_Motion	= istart;
		Ani_cnt		= 0;
	}
	public int GetNow_Motion()
	{
		return Now_Motion;
	}
	private	void AddNowMotion()
	{
		Now_Motion++;
	}
	private void SetNowMotion(int inow)
	{
		Now_Motion = inow;
	}
	private	void SetLastMotion(int Now)
	{
		Now_Motion = m_FrameList[Now].Ani_Last-1;
	}

	/* Frame2 의 모션값 Motion[]에 세트 */
	private void _SetNow2(int iani)
	{
		Now2 = iani;
	}
	private int _GetNow2()
	{
		return Now2;
	}
		
	/* 애니 주기별 Frame 의 모션 변경 */
	public void _Ani(int Now)
	{
		if (Now < 0 || Now >= m_FrameList.Count)
			return;
		
		// Runs before the bounds check below so that an index left over from a longer frame does
		// not make the call return early. For example, index 8 against Ani_Last 5 restarts at 0.
		if (Now_Motion > m_FrameList[Now].Ani_Last)
		{
			Now_Motion	= 0;
		}
		
		if (Now_Motion < 0 || Now_Motion >= m_FrameList[Now].m_MotionList.Count)
			return;
			
		if (Now2 != Now)
		{
			Now2 = Now;
			_Init();
		}
		
		// The post-increment compares the old count. With Ani_Time 2, counts 0, 1 and 2 pass and
		// the fourth call advances; the index then wraps from Ani_Last+1 to 0.
		if (Ani_cnt++ > m_FrameList[Now].m_MotionList[Now_Motion].Ani_Time)
		{
			Ani_cnt = 0;
			Now_Motion++;
			if (Now_Motion > m_FrameList[Now].Ani_Last)
				Now_Motion	= 0;
		}
	}
	/// <summary>
	/// Same stepping as _Ani but plays once. When the index would pass Ani_Last, it is held at
	/// Ani_Last and true is returned. Later calls return true again each time that last motion's
	/// hold time runs out.
	/// </summary>
	public bool	_end_motion(int Now)
	{
		if (Now < 0 || Now >= m_FrameList.Count)
			return false;
			
		if (Now_Motion < 0 || Now_Motion >= m_FrameList[Now].m_MotionList.Count)
			return false;
			
		if (Now2 != Now)
		{
			Now2 = Now;
			_Init();	
		}
		
		if (Ani_cnt++ > m_FrameList[Now].m_MotionList[Now_Motion].Ani_Time)
		{
			Ani_cnt = 0;
			Now_Motion++;
			if (Now_Motion > m_FrameList[Now].Ani_Last)
			{
				Now_Motion	= m_FrameList[Now].Ani_Last;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Checks the current index without advancing it. Now is not compared with Now2, so this reads
	/// Now_Motion as left by whichever frame was last stepped.
	/// </summary>
	public bool	IsEndMotion(int Now)
	{
		if (Now < 0 || Now >= m_FrameList.Count)
			return false;
			
		if (Now_Motion < 0 || Now_Motion >= m_FrameList[Now].m_MotionList.Count)
			return false;
			
		if (Now_Motion >= m_FrameList[Now].Ani_Last)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Like the one-shot overload, but it stops at the caller's iendmotion, so only part of a frame
	/// is played.
	/// </summary>
	public bool	_end_motion(int Now, int iendmotion)
	{
		if (Now < 0 || Now >= m_FrameList.Count)
			return false;
			
		if (Now_Motion < 0 || Now_Motion >= m_FrameList[Now].m_MotionList.Count)
			return false;
						
		if (Now2 != Now)
		{
			Now2 = Now;
			_Init();	
		}
		
		if (Ani_cnt++ > m_FrameList[Now].m_MotionList[Now_Motion].Ani_Time)
		{
			Ani_cnt = 0;
			Now_Motion++;
			if (Now_Motion > iendmotion)
			{
				Now_Motion	= iendmotion;
				return true;
			}
		}
		return false;
	}
	
	/* Loading Image Bytes */
	private byte[] LoadFileToString(string filePath)
	{
		string fileName = Application.dataPath + "/Resources/" + filePath;
	
		_sourceFile = new System.IO.FileInfo(fileName);
		if (_sourceFile != null && _sourceFile.Exists) _reader = _sourceFile.OpenText();
		if (_reader == null) Debug.LogError("File not found or not readable : " + fileName);
		if (_reader == null)
		{
			Debug.LogError("LoadFile Fail : " + filePath);
			return null;
		}
		
		string txt = _reader.ReadLine();	// read one line at a time to an arday
		_sourceFile = null;
		_reader.Dispose();
		_reader = null;
		
		return System.Text.Encoding.Default.GetBytes(txt);
	}
	
	protected System.IO.FileInfo _sourceFile = null;
	protected System.IO.TextReader _reader = null;
	
	/// <summary>
	/// Loads szFileName as a TextAsset through Resources.Load and keeps szFilePath as the image
	/// folder for the Draw methods. Existing frames are discarded first.
	/// </summary>
	public void		AniLoad(string szFileName, string szFilePath)
	{	
		Release();
		
		m_szFilePath	= szFilePath;
		TextAsset _asset = Resources.Load(szFileName) as TextAsset;
		byte[] RawData 	= _asset.bytes;
		
		// Every field is a 16-bit value, so offset grows by 2 per read. The total size is 4 + 2*T
		// + 10*T*L bytes for T frames of L slots; for example, 17 frames of 10 slots take 1738
		// bytes.
		int offset = 0;
		
		/* header */
		/* 스킬의 전체 수 */
		Total_Frame = Parse.Instance.GetShort(RawData, offset);
		offset+=2;
		/* 한 스킬에 들어가는 모션의 수 */
		LoadAni		= Parse.Instance.GetShort(RawData, offset);
		offset+=2;
		
		/* 모션 배열 초기화 */		
		int	i;
		for (i = 0; i < Total_Frame; i++)
		{
			StrFrame pFrame = new StrFrame();
			m_FrameList.Add(pFrame);
		}

		int j;	
		/* 									17			  10		170개	
			모션번호-1 0 0 0 0 0 0 0 0 0		1			스킬1의 모션
			모션번호-1 0 0 0 0 0 0 0 0 0		2		
			모션번호-1 0 0 0 0 0 0 0 0 0		3
			~
			모션번호-1 0 0 0 0 0 0 0 0 0		17
				~
			모션번호-1 0 0 0 0 0 0 0 0 0		170(17*10)		스킬 17의 모션	
		 * */
		for (i = 0; i < Total_Frame; i++)
		{
			for (j=0; j < LoadAni; j++)
			{
				int k = Parse.Instance.GetShort(RawData, offset);
				offset+=2;
				
				// Negative values other than -2 are dropped, so a frame's list can be shorter than
				// LoadAni.
				if (k >= 0 || k == -2)
				{
					StrMotion pMotion = new StrMotion();
					pMotion.Motion = k;
					m_FrameList[i].m_MotionList.Add(pMotion);
				}
			}
		}
		
		/* 									17			  10		170개	
			 모션 마지막 번호(10-1)
			 ~
			모션 마지막 번호
		 */
		for (i = 0; i < Total_Frame; i++)
		{
			m_FrameList[i].Ani_Last	=	Parse.Instance.GetShort(RawData, offset);
			offset+=2;
		}
		
		/* 									17			  10		170개	
			JX
			JX2
			JY
		 */
		for (i = 0;i < Total_Frame; i++)
		{
			for (j = 0; j < LoadAni; j++)
			{
				int k = Parse.Instance.GetShort(RawData, offset);
				offset+=2;
				int k2 = Parse.Instance.GetShort(RawData, offset);
				offset+=2;
				int k3 = Parse.Instance.GetShort(RawData, offset);
				offset+=2;
				
				// Attributes are matched to motions by slot position j, and extra slots are
				// skipped. This lines up only while dropped entries come after the kept ones in
				// each frame.
				if (j < m_FrameList[i].m_MotionList.Count)
				{
					m_FrameList[i].m_MotionList[j].JX	= k;
					m_FrameList[i].m_MotionList[j].JX2	= k2;
					m_FrameList[i].m_MotionList[j].JY	= k3;	
				}
			}
		}
		
		/* 									17			  10		170개	
			Ani_Time1
			~
			Ani_Time?
		 */
		for (i=0; i<Total_Frame;i++)
		{
			for (j=0;j<LoadAni;j++)
			{
				int k = Parse.Instance.GetShort(RawData, offset);
				offset+=2;

				if (j < m_FrameList[i].m_MotionList.Count)
				{
					m_FrameList[i].m_MotionList[j].Ani_Time	= k;
				}
			}
		}
	}	
	
	/// <summary>
	/// d 1 draws the image as is, anchored left of fPosX by JX. d 2 mirrors the texture with scale
	/// -1 and offset 1 and moves the anchor right; for example, fPosX 100 and JX 20 give x 80 or
	/// 120. Other d values draw nothing.
	/// </summary>
	public void Draw(float fPosX, float fPosY, int d, Material material, Transform trans)
	{
		StrMotion pMotion = GetMotion();
		if (pMotion == null)
			return;
						
		switch (d)
		{
		case 1:				
			material.mainTexture = Resources.Load("img/"+m_szFilePath+"/"+pMotion.Motion, typeof(Texture)) as Texture;
			material.SetTextureScale("_MainTex", new Vector2(1.0f, 1.0f));				
			material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			// X and Z of the local scale follow the texture size divided by 10, so a 64 by 128
			// texture gives 6.4 by 12.8.
			trans.localScale = new Vector3(material.mainTexture.width/10.0f, 1.0f, material.mainTexture.height/10.0f);
			Vector3 v = trans.position;
			v.x = fPosX - pMotion.JX;
			v.y = fPosY + pMotion.JY;
			trans.position = v;
			break;

		case 2:
			material.mainTexture = Resources.Load("img/"+m_szFilePath+"/"+pMotion.Motion, typeof(Texture)) as Texture;
			material.SetTextureScale("_MainTex", new Vector2(-1.0f, 1.0f));
			material.SetTextureOffset("_MainTex", new Vector2(1, 0));
			trans.localScale = new Vector3(material.mainTexture.width/10.0f, 1.0f, material.mainTexture.height/10.0f);
			Vector3 v2 = trans.position;
			v2.x = fPosX + pMotion.JX;
			v2.y = fPosY + pMotion.JY;
			trans.position = v2;
			break;
		}
	}
	/// <summary>
	/// Positions from the image centre. For example, a 64 by 128 texture at (0,0) with JX 10 and JY
	/// 5 lands at (22, -59) for d 1 and (-22, -59) for d 2. The texture is assigned before the
	/// switch, so it changes even for other d values.
	/// </summary>
	public void DrawOriginal(float fPosX, float fPosY, int d, Material material, Transform trans)
	{
		StrMotion pMotion = GetMotion();
		if (pMotion == null)
			return;

		material.mainTexture = Resources.Load("img/"+m_szFilePath+"/"+pMotion.Motion, typeof(Texture)) as Texture;
		float halfwidth 	= material.mainTexture.width / 2.0f;
		float halfheight 	= material.mainTexture.height / 2.0f;
		switch (d)
		{
		case 1:				
			material.SetTextureScale("_MainTex", new Vector2(1.0f, 1.0f));				
			material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			trans.localScale = new Vector3(material.mainTexture.width/10.0f, 1.0f, material.mainTexture.height/10.0f);
			Vector3 v = trans.position;
			v.x = fPosX + halfwidth - pMotion.JX;
			v.y = fPosY - halfheight + pMotion.JY;
			trans.position = v;
			break;

		case 2:
			material.SetTextureScale("_MainTex", new Vector2(-1.0f, 1.0f));
			material.SetTextureOffset("_MainTex", new Vector2(1, 0));
			trans.localScale = new Vector3(material.mainTexture.width/10.0f, 1.0f, material.mainTexture.height/10.0f);
			Vector3 v2 = trans.position;
			v2.x = fPosX - halfwidth + pMotion.JX;
			v2.y = fPosY - halfheight + pMotion.JY;
			trans.position = v2;
			break;
		}
	}
	
	/// <summary>
	/// Same placement as Draw with the scale divisor taken from fZoom, so fZoom 10 matches Draw and
	/// smaller values draw larger.
	/// </summary>
	public void DrawZoom(float fPosX, float fPosY, int d, Material material, Transform trans, float fZoom)
	{
		StrMotion pMotion = GetMotion();
		if (pMotion == null)
			return;
						
		switch (d)
		{
		case 1:				
			material.mainTexture = Resources.Load("img/"+m_szFilePath+"/"+pMotion.Motion, typeof(Texture)) as Texture;
			material.SetTextureScale("_MainTex", new Vector2(1.0f, 1.0f));				
			material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			trans.localScale = new Vector3(material.mainTexture.width/fZoom, 1.0f, material.mainTexture.height/fZoom);
			Vector3 v = trans.position;
			v.x = fPosX - pMotion.JX;
			v.y = fPosY + pMotion.JY;
			trans.position = v;
			break;

		case 2:
			material.mainTexture = Resources.Load("img/"+m_szFilePath+"/"+pMotion.Motion, typeof(Texture)) as Texture;
			material.SetTextureScale("_MainTex", new Vector2(-1.0f, 1.0f));
			material.SetTextureOffset("_MainTex", new Vector2(1, 0));
			trans.localScale = new Vector3(material.mainTexture.width/fZoom, 1.0f, material.mainTexture.height/fZoom);
			Vector3 v2 = trans.position;
			v2.x = fPosX + pMotion.JX;
			v2.y = fPosY + pMotion.JY;
			trans.position = v2;
			break;
		}
	}
}
