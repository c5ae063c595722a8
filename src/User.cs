/*
 * Runs one fighter in a two-sided fighting game as a Unity component. KeyProc (player input) or AI
 * (computer control) chooses an action through the Set* methods, which set m_iMove, the state
 * flags and the jump or lunge speeds. On each physics tick FixedUpdate draws the fighter at
 * m_fX/m_fY, then Process clamps it to the stage edges, waits out hit-stop, and advances lunge
 * momentum and the m_iMove state machine (ProcMove, ProcAttack, ProcDamage). That continues until
 * an animation ends or ProcJump lands and ClearFlag returns the fighter to STAND. CheckCrash tests
 * the opponent's current ColMgr attack box and its Jang against this fighter's body box, then
 * lowers the team HP bar, calls SetDamage and starts hit-stop. Nearly every method shares the
 * flags, m_iMove, position and jump speed, so ClearFlag and Ani are normally called as a pair to
 * reset both state and animation.
 */
using System.Collections.Generic;
using UnityEngine;

	public class User : MonoBehaviour {
		
		
		/// <summary>
		/// InitUser casts its int argument straight to this type, so 0 selects BILLY and 11 selects
		/// GARIUS; an int outside that range matches no case, and no animation, collision data or
		/// skill entries are loaded.
		/// </summary>
		public enum CHAR
		{
			CHAR_BILLY = 0,
			CHAR_DEVIL,
			CHAR_NINJA,
			CHAR_GAE,
			CHAR_BAE,
			CHAR_TOKI,
			CHAR_MOAI,
			CHAR_ROBOTO,
			CHAR_IYORI,
			CHAR_SUPERGARIO,
			CHAR_BRLEE,
			CHAR_GARIUS
		};

		/// <summary>
		/// The numbers are not in declaration order. Each value goes to AniMgr._Ani as an int and
		/// is the animation index for ColMgr box lookups in CheckCrash, so a value must keep its
		/// number for the loaded data to line up.
		/// </summary>
		public enum ANI
		{
			ANI_STAND = 0,
			ANI_WALK = 1,
			ANI_JUMP = 2,
			ANI_ROLLING = 3,
			ANI_DASH = 4,
			ANI_BACKDASH = 5,
			ANI_THROW = 11,
			ANI_GUARD = 23,
			ANI_PUNCH1 = 13,
			ANI_KICK1 = 14,
			ANI_DASHPUNCH = 15,
			ANI_DASHKICK = 16,
			ANI_JUMPPUNCH = 17,
			ANI_JUMPKICK = 18,
			ANI_SKILL1 = 19,
			ANI_SKILL2 = 20,
			ANI_SKILL3 = 21,
			ANI_SKILL4 = 22,
			ANI_SKILL5 = 24,
			ANI_DAMAGE1 = 6,
			ANI_DAMAGE2 = 7,
			ANI_DAMAGE3 = 8,
			ANI_NOOPKI = 9,
			ANI_STANDUP = 10,
			ANI_SPECIAL = 25,
			ANI_SUPER_SPECIAL = 26
		};

		/// <summary>
		/// CheckCrash compares m_iMove with &gt;= DAMAGE_3, so DAMAGE_3, NOOPKI, STANDUP and
		/// anything placed after them count as immune states. The order of the last entries
		/// therefore matters. NONE is only ever written into m_iMove2.
		/// </summary>
		public enum MOVE
		{
			NONE = -1,
			STAND = 0,
			LEFT_WALK,
			RIGHT_WALK,
			LEFT_DASH,
			RIGHT_DASH,
			LEFT_BACK_DASH,
			RIGHT_BACK_DASH,
			JUMP_UP,
			JUMP_RIGHT,
			JUMP_LEFT,
			PUNCH_1,
			PUNCH_2,
			KICK_1,
			KICK_2,
			DOWN_PUNCH,
			DOWN_KICK,
			SKILL_1,
			SKILL_2,
			SKILL_3,
			SKILL_4,
			SPECIAL_SKILL,
			GUARD,
			OPENING,
			WINNER,
			DASH_ATTACK_1,
			DASH_ATTACK_2,
			JUMP_ATTACK1,
			JUMP_ATTACK2,
			DAMAGE_1,
			DAMAGE_2,
			DAMAGE_3,
			NOOPKI,
			STANDUP
		};

		/// <summary>
		/// RIGHT is 1 and LEFT is 2. These numbers fill the Dir column of the skill table, go as
		/// ints to AniMgr and JangManager, and are compared as ints with Jang.DIR in CheckCrash, so
		/// they must keep these values.
		/// </summary>
		public enum DIR
		{
			DIR_NONE = 0,
			DIR_RIGHT,
			DIR_LEFT
		};

		/// <summary>
		/// CheckCrash casts the int from ColMgr.GetATT into this type, and SetDamage picks the
		/// reaction from it: STAND staggers, FALL and FAR_FALL launch the fighter upward, and
		/// DOWN_BLOW drives it downward.
		/// </summary>
		public enum ATTACK
		{
			ATT_NONE = 0,
			ATT_STAND,
			ATT_FALL,
			ATT_FAR_FALL,
			ATT_DOWN_BLOW
		};

		/// <summary>
		/// Ani restarts this animation state, ProcMove and ProcAttack step it every tick, and the
		/// opposing fighter reads its current frame in CheckCrash to find the active attack box.
		/// </summary>
		AniMgr m_pAni = new AniMgr();
		/// <summary>
		/// Holds the per-animation, per-frame attack boxes loaded by InitUser. The opponent's
		/// CheckCrash reads them from here and clears a box once it has hit.
		/// </summary>
		ColMgr m_pCol = new ColMgr();
		/// <summary>
		/// Every Set* method that starts an action sets this flag. KeyProc uses it, together with
		/// no direction key held, as the signal to drop back to standing.
		/// </summary>
		bool m_bMoveFlag;
		/// <summary>
		/// Set only by SetEtcMove. While it is true, KeyProc's busy branch swallows all input.
		/// </summary>
		bool m_bEtcMoveFlag;
		public bool m_bGuardFlag;
		bool m_bWalkFlag;
		bool m_bBackDashFlag;
		bool m_bDashFlag;
		bool m_bJumpFlag;
		bool m_bAttackFlag;
		bool m_bHitTimeFlag;
		bool m_bDamageFlag;

		bool m_bMoveXFlag;
		float m_fMoveX;

		int m_iAttackSun;
		float m_fAttackDelay;

		/// <summary>
		/// Damage of this fighter's current melee attack. It is stored 0.03 above the figure passed
		/// to SetPower, and CheckCrash subtracts it from the defender's HP bar.
		/// </summary>
		public float m_fPower;

		/// <summary>
		/// Set with a timestamp by SetOtherDamageFlag. Update clears it, and both combo counters, 2
		/// seconds later.
		/// </summary>
		bool m_bOtherDamageFlag;
		float m_fOtherDamageTime;

		int m_iContinueAttackFlag;
		/// <summary>
		/// The downward pull passed to Global.Instance.GetAddX on each jump tick to lower
		/// m_fJumpJY. SetJumpValue, SetJump and the damage launches all use it.
		/// </summary>
		const float BASE_GRAVITY = 1330;
		/// <summary>
		/// When m_iDamageCount exceeds this value, CheckCrash returns early and neither melee nor
		/// Jang hits land.
		/// </summary>
		const int MAX_DAMAGE = 7;
		/// <summary>
		/// Once m_iDamageCount passes this value, every further hit is forced to ATT_FALL, so the
		/// fifth consecutive hit is the first guaranteed knockdown.
		/// </summary>
		const int MAX_DOWN_DAMAGE = 4;
		/// <summary>
		/// Hit-stop length in seconds, converted from the milliseconds given to SetHitTime;
		/// m_fHitTime holds the Time.time at which it began.
		/// </summary>
		float m_fHitTimeDelay;
		float m_fHitTime;

		int m_iAttackCount;
		/// <summary>
		/// Counts hits taken since the fighter last stood up. CheckCrash raises it, while InitUser
		/// and the end of STANDUP reset it to 0.
		/// </summary>
		public int m_iDamageCount;
		int m_iAttackComboCount1;
		int m_iAttackComboCount2;

		ATTACK m_iAttack;
		ATTACK m_iDamageType;
		public ANI m_iAniNumber;
		/// <summary>
		/// Vertical speed in units per second, positive upward. ProcJump adds it to m_fY each tick
		/// and lowers it by gravity, with a floor of -660.
		/// </summary>
		float m_fJumpJY;
		float m_fJumpGravity;
		/// <summary>
		/// Remaining forward lunge speed in units per second. ProcDashSpeed consumes it in the
		/// facing direction, and m_fDashGravity sets how fast it decays.
		/// </summary>
		float m_fDashX;
		float m_fDashGravity;
		public int m_iUserIndex;
		public int m_iTeam;
		/// <summary>
		/// Horizontal position, clamped to -213..213 by Process. The ground level for m_fY is -60,
		/// where ProcJump and NOOPKI place the fighter.
		/// </summary>
		public float m_fX;
		public float m_fY;
		/// <summary>
		/// Half-width (32) and height (70) of the body box used in every hit test: m_fX±m_iKX
		/// across, m_fY to m_fY+m_iKY up.
		/// </summary>
		int m_iKX;
		int m_iKY;
		/// <summary>
		/// Size of the last horizontal step. Process scrolls the background by its absolute value
		/// at a stage edge, and OnTriggerStay pushes the fighter back by it.
		/// </summary>
		public float m_fSpeedX;
		DIR m_iDir;
		/// <summary>
		/// The state that ProcMove dispatches on every tick. ClearFlag sets it to STAND, and the
		/// Set* methods choose its other values.
		/// </summary>
		public MOVE m_iMove;
		MOVE m_iMove2;
		public CHAR m_iCharacter;
		/// <summary>
		/// Tick counter for the dash sound in ProcDash. It carries over between dashes, so the
		/// first sound of a new dash can come early.
		/// </summary>
		int iDashCount;
		/// <summary>
		/// Ticks left before AI ends a walk. AI sets it from 30 to 79 when a walk or dash starts
		/// and zeroes it when it raises a guard.
		/// </summary>
		int m_iMoveCount;
		MOVE m_iMoveRandom;
		/// <summary>
		/// AI's random roll for the current tick, drawn only while the fighter stands.
		/// </summary>
		int m_iRandomMove;
		/// <summary>
		/// Type id passed to AddJang for BILLY's SKILL_1. The other characters pass literal ids 1
		/// to 9 in ProcAttack.
		/// </summary>
		public const int m_iJANGTYPE_BILLY = 0;
		int m_iComboType;
		int m_iComboCount;
		/// <summary>
		/// Distance to the opponent as computed by Global.Instance.GetDistance at the start of each
		/// AI call. Public so other code can read it.
		/// </summary>
		public float m_fDistance;

		/// <summary>
		/// Command table built by AddSkill. CheckSkill scans it front to back, so the first entry
		/// matching command, direction and key wins.
		/// </summary>
		public List<stSkill> m_SkillList = new List<stSkill>(); 

		/// <summary>
		/// Leaves m_SkillList empty so that InitUser can rebuild the table for the chosen
		/// character.
		/// </summary>
		void ReleaseSkill()
		{
			for (int i = 0; i < m_SkillList.Count; i++)
			{
				m_SkillList.RemoveAt(i);
			}
			m_SkillList.Clear();
		}

		/// <summary>
		/// Appends one row that maps (command code from KeyCommand.CommandCheck, facing as DIR int,
		/// key 1 for A or 2 for B) to a MOVE value stored as an int. Duplicate rows are kept, and
		/// the earlier one wins in CheckSkill.
		/// </summary>
		void AddSkill(int icommand, int idir, int iskill, int ikey)
		{
			stSkill pSkill = new stSkill();

			pSkill.CommandType = icommand;
			pSkill.Dir = idir;
			pSkill.Skill = iskill;
			pSkill.Key = ikey;

			m_SkillList.Add(pSkill);
		}

		/// <summary>
		/// Looks up the current command, facing and key. On a hit it starts the stored move through
		/// SetAttack and returns true; otherwise it returns false and KeyProc falls back to a plain
		/// punch or kick. For example, BILLY facing right (1) with command 4 and key 1 finds the
		/// row (4,1,SKILL_1,1) and fires SKILL_1.
		/// </summary>
		bool CheckSkill(int icommand, int idir, int ikey)
		{
			for (int i = 0; i < m_SkillList.Count; i++)
			{
				if (m_SkillList[i].CommandType == icommand && m_SkillList[i].Key == ikey && m_SkillList[i].Dir == idir)
				{
					SetAttack((MOVE)m_SkillList[i].Skill);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Resets the flags, hit count and skill table before loading anything, so calling it again
		/// to switch character starts from a clean state. Position, direction and animation are
		/// left for SetPos, SetDir and Ani.
		/// </summary>
		public void InitUser(int iUserIndex, int iTeam, int iCharacterType)
		{
			ClearFlag();
			m_iDamageCount = 0;
			ReleaseSkill();

			m_iUserIndex = iUserIndex;
			m_iTeam = iTeam;
			m_iCharacter = (CHAR)iCharacterType;

			// Body box size shared by every character: 64 units wide and 70 tall in CheckCrash.
			m_iKX = 32;
			m_iKY = 70;

			// Each case loads the animation and collision data by name and then registers that
			// character's command rows. Mirrored pairs, such as command 3 facing left and command
			// 4 facing right, give the same skill whichever way the fighter faces.
			switch(m_iCharacter)
			{
			case CHAR.CHAR_BILLY:
				m_pAni.AniLoad("billy" , "billy");
				m_pCol.ColLoad ("billy_col");
				// Argument order is command, facing (1 right, 2 left), skill, key (1 A, 2 B).
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);

				AddSkill(5, 2, (int)MOVE.SKILL_2, 1);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 1);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 2);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 2);
				break;

			case CHAR.CHAR_DEVIL:
				m_pAni.AniLoad("devil" , "devil");
				m_pCol.ColLoad ("devil_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 1);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 1);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 2);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 2);
				break;

			case CHAR.CHAR_NINJA:
				m_pAni.AniLoad("ninja" , "ninja");
				m_pCol.ColLoad ("ninja_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 1);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 1);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 2);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 2);

				AddSkill(5, 2, (int)MOVE.SKILL_4, 2);
				AddSkill(6, 1, (int)MOVE.SKILL_4, 2);
				break;

			case CHAR.CHAR_GAE:
				m_pAni.AniLoad("gae" , "gae");
				m_pCol.ColLoad ("gae_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 1);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 1);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 2);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 2);
				
				// GAE, ROBOTO and BRLEE register command 7 for both facings, so that command gives
				// the same skill whichever way the fighter faces.
				AddSkill(7, 2, (int)MOVE.SKILL_4, 2);
				AddSkill(7, 1, (int)MOVE.SKILL_4, 2);
				break;

			case CHAR.CHAR_BAE:
				m_pAni.AniLoad("bae" , "bae");
				m_pCol.ColLoad ("bae_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 2);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 2);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 1);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 1);
				break;

			case CHAR.CHAR_TOKI:
				m_pAni.AniLoad("toki" , "toki");
				m_pCol.ColLoad ("toki_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 2);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 2);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 2);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 2);
				break;

			case CHAR.CHAR_MOAI:
				m_pAni.AniLoad("moai" , "moai");
				m_pCol.ColLoad ("moai_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 1);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 1);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 1);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 1);

				AddSkill(3, 1, (int)MOVE.SKILL_4, 2);
				AddSkill(4, 2, (int)MOVE.SKILL_4, 2);
				break;

			case CHAR.CHAR_ROBOTO:
				m_pAni.AniLoad("roboto" , "roboto");
				m_pCol.ColLoad ("roboto_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 1);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 1);
				
				AddSkill(7, 2, (int)MOVE.SKILL_3, 1);
				AddSkill(7, 1, (int)MOVE.SKILL_3, 1);
				break;

			case CHAR.CHAR_IYORI:
				m_pAni.AniLoad("iyori" , "iyori");
				m_pCol.ColLoad ("iyori_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 1);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 1);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 1);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 1);

				AddSkill(3, 1, (int)MOVE.SKILL_4, 2);
				AddSkill(4, 2, (int)MOVE.SKILL_4, 2);
				break;

			case CHAR.CHAR_SUPERGARIO:
				m_pAni.AniLoad("supergario" , "supergario");
				m_pCol.ColLoad ("supergario_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 2);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 2);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 2);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 2);

				AddSkill(3, 1, (int)MOVE.SKILL_4, 1);
				AddSkill(4, 2, (int)MOVE.SKILL_4, 1);
				break;

			case CHAR.CHAR_BRLEE:
				m_pAni.AniLoad("brlee" , "brlee");
				m_pCol.ColLoad ("brlee_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 2);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 2);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 1);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 1);

				AddSkill(7, 1, (int)MOVE.SKILL_4, 1);
				AddSkill(7, 2, (int)MOVE.SKILL_4, 1);
				break;

			case CHAR.CHAR_GARIUS:
				m_pAni.AniLoad("garius" , "garius");
				m_pCol.ColLoad ("garius_col");
				AddSkill(3, 2, (int)MOVE.SKILL_1, 1);
				AddSkill(4, 1, (int)MOVE.SKILL_1, 1);
				
				AddSkill(5, 2, (int)MOVE.SKILL_2, 1);
				AddSkill(6, 1, (int)MOVE.SKILL_2, 1);
				
				AddSkill(3, 1, (int)MOVE.SKILL_3, 2);
				AddSkill(4, 2, (int)MOVE.SKILL_3, 2);
				break ;
			}
		}

		/// <summary>
		/// Adds a fixed 0.03 to every power. For example, BILLY's PUNCH_1 passes 0.02, so 0.05 is
		/// taken from the defender's HP bar when the punch connects.
		/// </summary>
		public void SetPower(float fPow)
		{
			m_fPower = fPow + 0.03f;
		}
		public float GetPower()
		{
			return m_fPower;
		}

		/// <summary>
		/// Returns every action flag and motion value to idle and sets m_iMove to STAND. It does
		/// not touch the animation, position, m_fDashGravity, m_iDamageCount or m_fSpeedX, so
		/// callers pair it with Ani(ANI_STAND) when the animation must change too.
		/// </summary>
		public void ClearFlag()
		{
			m_iContinueAttackFlag = 0;

			m_bEtcMoveFlag = false;
			m_bGuardFlag = false;
			m_bMoveFlag = false;
			m_bWalkFlag = false;
			m_bBackDashFlag = false;
			m_bDashFlag = false;
			m_bJumpFlag = false;
			m_bAttackFlag = false;
			// Clearing this ends any running hit-stop. A caller that wants hit-stop after a state
			// change must call SetHitTime after ClearFlag, as CheckCrash does after SetDamage.
			m_bHitTimeFlag = false;
			m_bDamageFlag = false;
			m_bMoveXFlag = false;

			m_fMoveX = 0;
			m_fDashX = 0;
			m_iAttack = ATTACK.ATT_NONE;

			m_iDamageType = ATTACK.ATT_NONE;

			m_iMove = MOVE.STAND;
			m_iMove2 = MOVE.STAND;

			m_fJumpJY = 0;
			m_fJumpGravity = 0;
		}

		void SetContinueAttack(int iattack)
		{
			m_iContinueAttackFlag = iattack;
		}

		/// <summary>
		/// Returns this tick's walking step, speed times Time.deltaTime. Inside FixedUpdate Unity
		/// reports the fixed step, so at a 0.02 s step BILLY walks 200×0.02 = 4 units per tick.
		/// </summary>
		float GetWalkSpeed()
		{
			switch(m_iCharacter)
			{
			case CHAR.CHAR_BILLY: return 200 * Time.deltaTime;
			case CHAR.CHAR_NINJA: case CHAR.CHAR_TOKI: return 240 * Time.deltaTime;
			case CHAR.CHAR_MOAI:  return 160 * Time.deltaTime;
			case CHAR.CHAR_GARIUS: return 300 * Time.deltaTime;
			default: return 200 * Time.deltaTime;
			}
		}

		/// <summary>
		/// Dash step per tick, chosen per character like the walk speed. At a 0.02 s step BILLY
		/// dashes 400×0.02 = 8 units.
		/// </summary>
		float GetDashSpeed()
		{
			switch(m_iCharacter)
			{
			case CHAR.CHAR_BILLY: return 400 * Time.deltaTime;
			case CHAR.CHAR_NINJA: case CHAR.CHAR_TOKI: return 440 * Time.deltaTime;
			case CHAR.CHAR_MOAI:  return 360 * Time.deltaTime;
			case CHAR.CHAR_GARIUS: return 500 * Time.deltaTime;
			default: return 400 * Time.deltaTime;
			}
		}

		void SetDashSpeed(float fDash, float fDashGravity)
		{
			m_fDashX = fDash;
			m_fDashGravity = fDashGravity;
		}

		/// <summary>
		/// Applies lunge momentum set by SetDashSpeed in the facing direction, whatever m_iMove is.
		/// This lets attacks slide forward while ProcAttack only watches the animation.
		/// </summary>
		void ProcDashSpeed()
		{
			if (m_fDashX != 0)
			{
				// AddX also records the step in m_fSpeedX, so a lunge scrolls the background at a
				// stage edge just as walking does.
				if (m_iDir == DIR.DIR_RIGHT) AddX(GetAddX(m_fDashX));
				else AddX (-GetAddX(m_fDashX));
			
				if (m_fDashX > 0)
				{
					// The speed drops by Global.Instance.GetAddX of the decay figure each tick. A
					// larger second argument to SetDashSpeed therefore ends the lunge sooner.
					m_fDashX -= Global.Instance.GetAddX(m_fDashGravity);
				
					// The clamp stops the lunge at zero instead of letting it turn into backward
					// motion.
					if (m_fDashX < 0) m_fDashX = 0;
				}
			}
		}
		
		/// <summary>
		/// Starts the standing animation before the first FixedUpdate so that Render has a valid
		/// frame.
		/// </summary>
		void Start ()
		{
			m_bOtherDamageFlag = false;
			Ani(ANI.ANI_STAND);
		}

		/// <summary>
		/// Runs every rendered frame, unlike the fighting logic, and only times the 2-second window
		/// opened by SetOtherDamageFlag, after which both combo counters return to 0.
		/// </summary>
		void Update()
		{
			if (m_bOtherDamageFlag)
			{
				if (Time.time - m_fOtherDamageTime > 2.0f)
				{
					m_bOtherDamageFlag = false;
					m_iAttackComboCount1 = 0;
					m_iAttackComboCount2 = 0;
				}
			}
		}

		/// <summary>
		/// Opens or restarts the 2-second window that Update watches. Calling it again before the
		/// window expires pushes the reset back.
		/// </summary>
		public void SetOtherDamageFlag()
		{
			m_bOtherDamageFlag = true;
			m_fOtherDamageTime = Time.time;
		}

		/// <summary>
		/// The per-tick driver. Drawing comes first, so each frame shows the position the previous
		/// Process produced.
		/// </summary>
		void FixedUpdate ()
		{
			// When GameManager.CheckFrame returns true the whole tick is skipped, so neither
			// drawing nor game state advances.
			if (GameManager.g_GameMgr.CheckFrame()) return ;

			// The rigidbody's velocity is zeroed each tick so that physics never moves the body;
			// position comes only from m_fX/m_fY through Render.
			rigidbody.velocity = new Vector3 ( 0, 0, 0);
			
			Render();
			Process();
						
		}

		public void SetDir(DIR iDir)
		{
			m_iDir = iDir;
		}

		public DIR GetDir()
		{
			return m_iDir;
		}

		/// <summary>
		/// Keeps the fighter inside -213..213. While hit-stop is active, nothing but the edge clamp
		/// and the hit-stop timer runs. Otherwise it steps lunge momentum, then the state machine,
		/// then the optional constant drift, in that order.
		/// </summary>
		public void Process()
		{
			// At the left edge the fighter is pinned. If BG.g_Bg.AddX accepts a scroll of
			// |m_fSpeedX| and the opponent is not pinned at the right edge, the opponent is moved
			// by the same amount, keeping the pair's spacing while the background moves. For
			// example, a 4-unit walk step past -213 pins the fighter and shifts the opponent +4.
			if (m_fX < -213)
			{
				m_fX = -213;
				if (UserManager.g_UserMgr.GetOtherX(m_iUserIndex) < 213 && BG.g_Bg.AddX(Mathf.Abs (m_fSpeedX)))
				{
					if (m_iTeam == 0) UserManager.g_UserMgr.AddOtherX(m_iUserIndex, Mathf.Abs (m_fSpeedX));
					else UserManager.g_UserMgr.AddOtherX(m_iUserIndex, Mathf.Abs (m_fSpeedX));
				}
			}
			// The mirror case for the right edge: the scroll and the opponent shift are negative.
			if (m_fX > 213)
			{
				m_fX = 213;
				if (UserManager.g_UserMgr.GetOtherX(m_iUserIndex) > -213 && BG.g_Bg.AddX(-Mathf.Abs (m_fSpeedX)))
				{
					if (m_iTeam == 0) UserManager.g_UserMgr.AddOtherX(m_iUserIndex, -Mathf.Abs(m_fSpeedX));
					else UserManager.g_UserMgr.AddOtherX(m_iUserIndex, -Mathf.Abs(m_fSpeedX));
				}
			}
			
			// Hit-stop freezes movement and animation stepping. ProcHitTime alone decides when it
			// ends.
			if (m_bHitTimeFlag)
			{
				ProcHitTime();
				return;
			}

			// Lunge momentum runs before ProcMove, so on a landing tick it still moves the fighter
			// even though ProcJump then calls ClearFlag.
			ProcDashSpeed();
			ProcMove();
			ProcMoveX();
		}
		
		/// <summary>
		/// Draws the current animation frame at the game position. The direction goes to AniMgr as
		/// an int (1 right, 2 left), which presumably picks the facing of the sprite.
		/// </summary>
		public void Render()
		{
			m_pAni.DrawOriginal(m_fX, m_fY, (int)m_iDir, renderer.material, transform);
		}
		
		/// <summary>
		/// Turns the KeyCommand singleton's state into actions for the local fighter. The checks
		/// run in sequence and several can fire on one tick, so a later Set* call overrides an
		/// earlier one. A and B presses are consumed by resetting their flags, so one press gives
		/// one attack.
		/// </summary>
		public void KeyProc()
		{
			KeyCommand.g_Key.InputCommand();

			if (m_iMove2 != m_iMove)
			{
				m_iMove2 = m_iMove;
			}

			// While jumping, attacking, hurt, back-dashing, guarding or in a scripted move, only
			// guard release and mid-air attacks are accepted. Everything else waits until
			// ClearFlag drops these flags.
			if (m_bJumpFlag || m_bAttackFlag || m_bDamageFlag || m_bBackDashFlag || m_bGuardFlag || m_bEtcMoveFlag)
			{
				if (m_bGuardFlag) ProcGuard();

				if (m_bJumpFlag)
				{
					// A jump attack is allowed only once per jump, because m_bAttackFlag stays set
					// until ProcJump's ClearFlag on landing.
					if (KeyCommand.g_Key.m_bAKey)
					{
						KeyCommand.g_Key.m_bAKey = false;
						if (!m_bAttackFlag)  SetAttack(MOVE.JUMP_ATTACK1);
					}
					if (KeyCommand.g_Key.m_bBKey)
					{
						KeyCommand.g_Key.m_bBKey = false;
						if (!m_bAttackFlag)  SetAttack(MOVE.JUMP_ATTACK2);
					}
				}
				
				return;
			}
			
			// Letting go of all four directions while moving returns the fighter to standing. This
			// is how walks and dashes started from input end.
			if (m_bMoveFlag && !KeyCommand.g_Key.DNKey() && !KeyCommand.g_Key.LTKey() && !KeyCommand.g_Key.RTKey() && !KeyCommand.g_Key.UPKey())
			{
				Ani(ANI.ANI_STAND);
				ClearFlag();
				// With TCP connected, m_iMove2 becomes NONE so that it differs from m_iMove
				// (STAND) until the next KeyProc copies the value again.
				if (TCP.Instance.m_bConnect)
				{
					m_iMove2 = MOVE.NONE;
				}
			}

			// During a dash, an up key turns into a forward or diagonal jump, and A or B into a
			// dash attack. The return keeps the walk and dash checks below from cancelling the
			// dash.
			if (m_bDashFlag)
			{
				// A straight up input while dashing jumps in the facing direction. m_bDashFlag
				// stays set, so ProcMove carries the jump at dash speed.
				if (KeyCommand.g_Key.UPKey())
				{
					if (GetDir() == DIR.DIR_RIGHT) SetJump(MOVE.JUMP_RIGHT);
					else  SetJump(MOVE.JUMP_LEFT);
				}
				if (KeyCommand.g_Key.UPRTKey())
				{
					SetJump(MOVE.JUMP_RIGHT);
				}
				if (KeyCommand.g_Key.UPLTKey())
				{
					SetJump(MOVE.JUMP_LEFT);
				}
				// A dash attack also restarts the matching combo counter.
				if (KeyCommand.g_Key.m_bAKey)
				{
					KeyCommand.g_Key.m_bAKey = false;
					SetAttack(MOVE.DASH_ATTACK_1);
					m_iAttackComboCount1 = 0;
				}
				if (KeyCommand.g_Key.m_bBKey)
				{
					KeyCommand.g_Key.m_bBKey = false;
					SetAttack(MOVE.DASH_ATTACK_2);
					m_iAttackComboCount2 = 0;
				}
				return ;
			}
			
			// When KeyCommand.CommandCheck returns 2 on right, the fighter dashes if it faces
			// right and back-dashes if it faces left. Any other result is a walk right.
			if (KeyCommand.g_Key.RTKey())
			{
				if (KeyCommand.g_Key.CommandCheck() == 2)
				{
					if (m_iDir == DIR.DIR_RIGHT) SetDash(MOVE.RIGHT_DASH);
					else SetBackDash(MOVE.RIGHT_BACK_DASH);
				}
				else
				{
					SetWalk(MOVE.RIGHT_WALK);
					// Walking right while facing left means stepping away from the opponent, so a
					// guard is attempted. SetGuard still requires the opponent to be attacking and
					// this fighter to be on the ground.
					if (GetDir() == DIR.DIR_LEFT) SetGuard();
				}
			}
			if (KeyCommand.g_Key.LTKey())
			{
				if (KeyCommand.g_Key.CommandCheck() == 1)
				{
					if (m_iDir == DIR.DIR_LEFT) SetDash(MOVE.LEFT_DASH);
					else SetBackDash(MOVE.LEFT_BACK_DASH);
				}
				else
				{
					SetWalk(MOVE.LEFT_WALK);
					if (GetDir() == DIR.DIR_RIGHT) SetGuard();
				}
			}
			if (KeyCommand.g_Key.UPKey())
			{
				SetJump(MOVE.JUMP_UP);
			}
			if (KeyCommand.g_Key.UPRTKey())
			{
				SetJump(MOVE.JUMP_RIGHT);
			}
			if (KeyCommand.g_Key.UPLTKey())
			{
				SetJump(MOVE.JUMP_LEFT);
			}

			if (KeyCommand.g_Key.m_bAKey)
			{
				KeyCommand.g_Key.m_bAKey = false;
				
				// The command code, facing and key id (1 for A, 2 for B) are looked up in the
				// skill table first. Only when no row matches is the plain punch used.
				if (!CheckSkill(KeyCommand.g_Key.CommandCheck(), (int)GetDir(), 1))
				{
					SetAttack(MOVE.PUNCH_1);
				}
			}
			if (KeyCommand.g_Key.m_bBKey)
			{
				KeyCommand.g_Key.m_bBKey = false;
				
				if (!CheckSkill(KeyCommand.g_Key.CommandCheck(), (int)GetDir(), 2))
				{
					SetAttack(MOVE.KICK_1);
				}
			}	
		}

		/// <summary>
		/// Records the animation number that CheckCrash and ProcAttack read, then resets AniMgr and
		/// starts that animation from its first frame.
		/// </summary>
		public void Ani(ANI iAni)
		{
			m_iAniNumber = iAni;
			m_pAni._Init();
			m_pAni._Ani( (int)iAni);	
		}

		/// <summary>
		/// The walk animation restarts only when the move actually changes, so holding a direction
		/// does not restart it every tick.
		/// </summary>
		void SetWalk(MOVE pMove)
		{
			if (m_iMove != pMove) Ani(ANI.ANI_WALK);
			m_iMove = pMove;
			m_bMoveFlag = true;
		}
		
		/// <summary>
		/// Dash speed itself is applied each tick by ProcMove's LEFT_DASH and RIGHT_DASH cases, and
		/// the dash lasts until input or AI clears it.
		/// </summary>
		void SetDash(MOVE pMove)
		{
			Ani(ANI.ANI_DASH);
			m_iMove = pMove;
			m_bMoveFlag = true;
			m_bDashFlag = true;
		}
		
		/// <summary>
		/// A back dash is a short hop: an upward speed of 250 under base gravity, flown by ProcJump
		/// in ProcMove until landing ends it. m_bBackDashFlag keeps KeyProc busy meanwhile.
		/// </summary>
		void SetBackDash(MOVE pMove)
		{
			Sound.Instance.PlaySound("backdash");
			Ani(ANI.ANI_BACKDASH);
			SetJumpPower(250, BASE_GRAVITY);
			m_iMove = pMove;
			m_bMoveFlag = true;
			m_bBackDashFlag = true;
		}

		/// <summary>
		/// Sets the launch speed and gravity for the next ProcJump calls. SetJumpValue below is the
		/// same with BASE_GRAVITY fixed.
		/// </summary>
		void SetJumpPower(float fJY, float fGravity)
		{
			m_fJumpJY = fJY;
			m_fJumpGravity = fGravity;
		}

		void SetJumpValue(float fJY)
		{
			m_fJumpJY = fJY;
			m_fJumpGravity = BASE_GRAVITY;
		}

		/// <summary>
		/// Turns on a constant drift of fX units per second in the facing direction, applied by
		/// ProcMoveX until ClearFlag turns it off.
		/// </summary>
		void SetMoveX(float fX)
		{
			m_bMoveXFlag = true;
			m_fMoveX = fX;
		}

		/// <summary>
		/// Unlike AddX, this drift leaves m_fSpeedX unchanged, so it does not take part in edge
		/// scrolling or trigger push-back.
		/// </summary>
		void ProcMoveX()
		{
			if (m_bMoveXFlag)
			{
				if (GetDir() == DIR.DIR_RIGHT) m_fX += GetAddX(m_fMoveX);
				else m_fX -= GetAddX(m_fMoveX);
			}
		}

		/// <summary>
		/// Every character launches at 560 units per second under base gravity. The direction of
		/// travel comes only from pMove, which ProcMove reads.
		/// </summary>
		void SetJump(MOVE pMove)
		{
			switch (m_iCharacter)
			{
			case CHAR.CHAR_BILLY : 
				m_fJumpJY = 560;
				m_fJumpGravity = BASE_GRAVITY;
				break;
			default:
				m_fJumpJY = 560;
				m_fJumpGravity = BASE_GRAVITY;
				break;
			}

			Ani(ANI.ANI_JUMP);
			m_bMoveFlag = true;
			m_bJumpFlag = true;
			m_iMove = pMove;
		}
		
		/// <summary>
		/// Shared jump step for jumps, back dashes, airborne skills and damage arcs. It waits until
		/// the animation reaches frame inowmotion, so a skill can wind up on the ground first. It
		/// returns true on the tick the fighter lands, and bClear decides whether landing also
		/// returns the fighter to standing.
		/// </summary>
		bool ProcJump(int inowmotion, float fAddX, bool bClear = true)
		{
			// Before the start frame nothing moves and the result is false, so callers keep
			// waiting.
			if (m_pAni.GetNow_Motion() >= inowmotion)
			{
			// Horizontal travel comes before the vertical step and follows the facing direction at
			// fAddX units per second.
			ProcAddX(fAddX);
			m_fY += m_fJumpJY * Time.deltaTime;
			m_fJumpJY -= Global.Instance.GetAddX(m_fJumpGravity);
			// Caps downward speed at 660 units per second, so one falling step drops at most
			// 660×Time.deltaTime.
			if (m_fJumpJY < -660)
			{
				m_fJumpJY = -660;
			}
			// Landing needs both height at or below -60 and a falling speed. A fighter launched
			// upward from the ground therefore does not land on its first tick. A DOWN_BLOW victim
			// starting at -60 with speed -450.5 falls below the floor at once and, if the speed is
			// still negative, lands that same tick.
			if (m_fY <= -60 && m_fJumpJY < 0)
			{
				m_fY = -60;
				if (bClear) 
				{
					Ani(ANI.ANI_STAND);
					ClearFlag();
				}
				return true;
			}
			}
			return false;
		}
		
		/// <summary>
		/// Plays the dash sound on a 12-tick cycle, except for BAE. The post-increment compares 0
		/// through 11, and the first value above 10 is reached on the 12th call, which then resets
		/// the counter.
		/// </summary>
		void ProcDash()
		{
			if (m_bDashFlag)
			{
				if (m_iCharacter != CHAR.CHAR_BAE)
				{
					if (iDashCount++ > 10)
					{
						iDashCount = 0;
						Sound.Instance.PlaySound("dash");
					}
				}
			}
		}
		
		
		void SetATT(ATTACK pAtt)
		{
			m_iAttack = pAtt;
		}

		/// <summary>
		/// Adds to the team's KI bar. When the bar reaches 1.0 and this fighter is the local player
		/// (m_iUserIndex equals Global.Instance.m_iMyIndex), the special-attack key object is
		/// shown.
		/// </summary>
		void AddKI(float ki)
		{
			GameManager.g_GameMgr.m_pKIBar[m_iTeam].GetComponent<KI_bar>().AddKI(ki);
			if (GameManager.g_GameMgr.m_pKIBar[m_iTeam].GetComponent<KI_bar>().GetKI() >= 1.0f)
			{
				if (m_iUserIndex == Global.Instance.m_iMyIndex)
				{
					GameManager.g_GameMgr.m_pSpecialKey.SetActive(true);
				}
			}
		}
		
		/// <summary>
		/// Starts an attack: it picks the animation, sound and power, and may add a jump
		/// (SetJumpValue, later flown by ProcJump in ProcAttack) or a lunge (SetDashSpeed, later
		/// applied by ProcDashSpeed). A case with no SetPower leaves m_fPower at whatever the
		/// previous attack set.
		/// </summary>
		public void SetAttack(MOVE pMove)
		{
			
			// Plain punch powers go up with the character: the default 0.02 gives 0.05 damage,
			// while GARIUS's 0.09 gives 0.12.
			if (pMove == MOVE.PUNCH_1)
			{
				Sound.Instance.PlaySound("baram");
				Ani(ANI.ANI_PUNCH1);
				switch (m_iCharacter)
				{
				case CHAR.CHAR_BILLY: SetPower (0.02f); break;
				case CHAR.CHAR_BAE: SetPower (0.03f); break;
				case CHAR.CHAR_MOAI: SetPower (0.05f); break;
				case CHAR.CHAR_GARIUS : SetPower (0.09f); break;
				default : SetPower (0.02f); break;
				}
			}
			else if (pMove == MOVE.KICK_1)
			{
				Sound.Instance.PlaySound("baram");
				Ani(ANI.ANI_KICK1);
				switch (m_iCharacter)
				{
				case CHAR.CHAR_BILLY: SetPower (0.03f); break;
				case CHAR.CHAR_BAE: SetPower (0.03f); break;
				case CHAR.CHAR_MOAI: SetPower (0.05f); break;
				case CHAR.CHAR_GARIUS : SetPower (0.09f); break;
				default : SetPower (0.03f); break;
				}
			}
			else if (pMove == MOVE.SKILL_1)
			{
				// SKILL_1's Jang is spawned later in ProcAttack at a character-specific frame.
				// Only DEVIL, MOAI and GARIUS set a melee power here.
				Ani(ANI.ANI_SKILL1);
				switch (m_iCharacter)
				{
				case CHAR.CHAR_BILLY:
					Sound.Instance.PlaySound("billy_skill_1");
					break;
				case CHAR.CHAR_DEVIL:
					Sound.Instance.PlaySound("devil_skill");
					SetPower (0.05f);
					break;
				case CHAR.CHAR_NINJA:
					Sound.Instance.PlaySound("ninja_skill");
					// NINJA's SKILL_1 is airborne: ProcAttack flies this 450 jump and throws its
					// Jang on frame 2.
					SetJumpValue(450);
					break;
				case CHAR.CHAR_GAE:
					Sound.Instance.PlaySound("gae_1");
					break;
				case CHAR.CHAR_BAE:
					Sound.Instance.PlaySound("bae_skill");
					break;
				case CHAR.CHAR_TOKI:
					Sound.Instance.PlaySound("toki_1");
					break;
				case CHAR.CHAR_MOAI:
					Sound.Instance.PlaySound("moai_skill");
					// MOAI's SKILL_1 has no Jang in ProcAttack; it lunges forward from 310 units
					// per second instead.
					SetDashSpeed(310, 250);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_ROBOTO:
					Sound.Instance.PlaySound("roboto_1");
					break;
				case CHAR.CHAR_IYORI:
					Sound.Instance.PlaySound("iyori_skill");
					break;
				case CHAR.CHAR_SUPERGARIO:
					Sound.Instance.PlaySound("supergario_skill");
					break;
				case CHAR.CHAR_BRLEE:
					Sound.Instance.PlaySound("brlee_skill");
					break;
				case CHAR.CHAR_GARIUS: 
					Sound.Instance.PlaySound("garius_skill");
					SetPower (0.09f);
					break;
				}
			}
			else if (pMove == MOVE.SKILL_2)
			{
				Ani(ANI.ANI_SKILL2);
				switch (m_iCharacter)
				{
				case CHAR.CHAR_BILLY:
					Sound.Instance.PlaySound("billy_skill_2");
					// Each SKILL_2 jump is flown by ProcAttack with a character-specific start
					// frame and forward speed. SUPERGARIO sets no jump here, and its SKILL_2 ends
					// with the animation.
					SetJumpValue(400);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_DEVIL:
					Sound.Instance.PlaySound("devil_skill");
					SetJumpValue(400);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_NINJA:
					Sound.Instance.PlaySound("ninja_skill");
					SetJumpValue(450);
					SetPower (0.03f);
					break;
				case CHAR.CHAR_GAE:
					Sound.Instance.PlaySound("gae_2");
					SetJumpValue(550);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_BAE:
					Sound.Instance.PlaySound("bae_skill");
					SetJumpValue(480);
					SetPower (0.06f);
					break;
				case CHAR.CHAR_TOKI:
					Sound.Instance.PlaySound("toki_2");
					SetJumpValue(400);
					SetPower (0.03f);
					break;
				case CHAR.CHAR_MOAI:
					Sound.Instance.PlaySound("moai_skill");
					SetJumpValue(400);
					SetPower (0.07f);
					break;
				case CHAR.CHAR_ROBOTO:
					Sound.Instance.PlaySound("roboto_2");
					SetJumpValue(400);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_IYORI:
					Sound.Instance.PlaySound("iyori_skill");
					SetJumpValue(500);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_SUPERGARIO:
					Sound.Instance.PlaySound("supergario_skill");
					SetPower (0.05f);
					break;
				case CHAR.CHAR_BRLEE:
					Sound.Instance.PlaySound("brlee_skill");
					SetJumpValue(500);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_GARIUS: 
					Sound.Instance.PlaySound("garius_skill");
					SetJumpValue(400);
					SetPower (0.09f);
					break;
				}
			}
			else if (pMove == MOVE.SKILL_3)
			{
				Ani(ANI.ANI_SKILL3);
				switch (m_iCharacter)
				{
				case CHAR.CHAR_BILLY:
					Sound.Instance.PlaySound("billy_skill_3");
					SetDashSpeed(310, 200);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_DEVIL:
					Sound.Instance.PlaySound("devil_skill");
					SetPower (0.05f);
					break;
				case CHAR.CHAR_NINJA:
					Sound.Instance.PlaySound("ninja_skill");
					SetDashSpeed(210, 200);
					SetPower (0.03f);
					break;
				case CHAR.CHAR_GAE:
					Sound.Instance.PlaySound("gae_3");
					SetDashSpeed(310, 200);
					SetPower (0.03f);
					break;
				case CHAR.CHAR_BAE:
					Sound.Instance.PlaySound("bae_skill");
					SetDashSpeed(310, 200);
					SetPower (0.06f);
					break;
				case CHAR.CHAR_TOKI:
					Sound.Instance.PlaySound("toki_3");
					SetDashSpeed(310, 200);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_MOAI:
					Sound.Instance.PlaySound("moai_skill");
					SetDashSpeed(310, 200);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_ROBOTO:
					Sound.Instance.PlaySound("roboto_3");
					break;
				case CHAR.CHAR_IYORI:
					Sound.Instance.PlaySound("iyori_skill");
					SetDashSpeed (310, 200);
					SetJumpValue(300);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_SUPERGARIO:
					Sound.Instance.PlaySound("supergario_skill");
					SetPower (0.05f);
					// Resets SUPERGARIO's bounce counter: ProcAttack lands, relaunches once, and
					// ends on the second landing.
					m_iAttackCount = 0;
					SetJumpValue(400);
					break;
				case CHAR.CHAR_BRLEE:
					Sound.Instance.PlaySound("brlee_skill");
					SetDashSpeed (310, 200);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_GARIUS:
					Sound.Instance.PlaySound("garius_skill");
					SetDashSpeed (350, 200);
					SetPower (0.09f);
					break;
				
				}
			}
			else if (pMove == MOVE.SKILL_4)
			{
				// Characters without their own SKILL_4 get a punch or a kick at even odds, with
				// the usual punch or kick powers. m_iMove still becomes SKILL_4, so ProcAttack's
				// SKILL_4 default case ends it with the animation.
				switch (m_iCharacter)
				{
				default:
					if (Global.Instance.GetProbabilty(0.5))
					{
						Sound.Instance.PlaySound("baram");
						Ani(ANI.ANI_PUNCH1);
						switch (m_iCharacter)
						{
						case CHAR.CHAR_BILLY: SetPower (0.02f); break;
						case CHAR.CHAR_BAE: SetPower (0.03f); break;
						case CHAR.CHAR_MOAI: SetPower (0.05f); break;
						case CHAR.CHAR_GARIUS : SetPower (0.09f); break;
						default : SetPower (0.02f); break;
						}
					}
					else
					{
						Sound.Instance.PlaySound("baram");
						Ani(ANI.ANI_KICK1);
						switch (m_iCharacter)
						{
						case CHAR.CHAR_BILLY: SetPower (0.03f); break;
						case CHAR.CHAR_BAE: SetPower (0.03f); break;
						case CHAR.CHAR_MOAI: SetPower (0.05f); break;
						case CHAR.CHAR_GARIUS : SetPower (0.09f); break;
						default : SetPower (0.03f); break;
						}
					}
					break;
				case CHAR.CHAR_NINJA:
					Ani(ANI.ANI_SKILL4);
					Sound.Instance.PlaySound("ninja_skill");
					SetJumpValue(450);
					SetPower (0.03f);
					break;
				case CHAR.CHAR_GAE:
					Ani(ANI.ANI_SKILL4);
					Sound.Instance.PlaySound("gae_4");
					SetPower (0.03f);
					break;
				case CHAR.CHAR_MOAI:
					Ani(ANI.ANI_SKILL4);
					Sound.Instance.PlaySound("moai_skill");
					SetPower (0.03f);
					break;
				case CHAR.CHAR_IYORI:
					Ani(ANI.ANI_SKILL4);
					Sound.Instance.PlaySound("iyori_skill");
					SetDashSpeed(410, 200);
					SetPower (0.05f);
					break;
				case CHAR.CHAR_SUPERGARIO:
					Ani(ANI.ANI_SKILL4);
					Sound.Instance.PlaySound("supergario_skill");
					SetPower (0.05f);
					break;
				case CHAR.CHAR_BRLEE:
					Ani(ANI.ANI_SKILL4);
					Sound.Instance.PlaySound("brlee_skill");
					SetPower (0.05f);
					break;
				}
			}
			else if (pMove == MOVE.JUMP_ATTACK1)
			{
				// Jump attacks only swap the animation and power. m_iMove is kept below, so the
				// jump arc in ProcMove carries on.
				Sound.Instance.PlaySound("baram");
				Ani(ANI.ANI_JUMPPUNCH);
				switch (m_iCharacter)
				{
				case CHAR.CHAR_BILLY:
				default:
					SetPower (0.02f);
					break;
				case CHAR.CHAR_BAE:
					SetPower (0.03f);
					break;
				}
			}
			else if (pMove == MOVE.JUMP_ATTACK2)
			{
				Sound.Instance.PlaySound("baram");
				Ani(ANI.ANI_JUMPKICK);
				switch (m_iCharacter)
				{
				case CHAR.CHAR_BILLY:
				default:
					SetPower (0.03f);
					break;
				case CHAR.CHAR_BAE:
					SetPower (0.04f);
					break;
				}
			}
			else if (pMove == MOVE.DASH_ATTACK_1)
			{
				// The dash attacks set a lunge from 290 units per second (390 for GARIUS) that
				// ProcDashSpeed slows to a stop.
				switch (m_iCharacter)
				{
				case CHAR.CHAR_BILLY:
					Sound.Instance.PlaySound("billy_skill_1");
					SetPower (0.03f);
					SetDashSpeed(290, 300);
					break;
				case CHAR.CHAR_DEVIL:
					Sound.Instance.PlaySound("devil_skill");
					SetPower (0.03f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_NINJA:
					Sound.Instance.PlaySound("ninja_skill");
					SetPower (0.03f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_GAE:
					Sound.Instance.PlaySound("gae_2");
					SetPower (0.03f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_BAE:
					Sound.Instance.PlaySound("bae_skill");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_TOKI:
					Sound.Instance.PlaySound("toki_1");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_MOAI:
					Sound.Instance.PlaySound("moai_skill");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_ROBOTO:
					Sound.Instance.PlaySound("roboto_1");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_IYORI:
					Sound.Instance.PlaySound("iyori_skill");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_SUPERGARIO:
					Sound.Instance.PlaySound("supergario_skill");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_BRLEE:
					Sound.Instance.PlaySound("brlee_skill");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_GARIUS:
					Sound.Instance.PlaySound("garius_skill");
					SetPower (0.09f);
					SetDashSpeed(390, 250);
					break;
				}
				// The animation is set after the switch. No case depends on m_iAniNumber, so this
				// order does not change the result.
				Ani(ANI.ANI_DASHPUNCH);
			}
			else if (pMove == MOVE.DASH_ATTACK_2)
			{
				switch (m_iCharacter)
				{
				case CHAR.CHAR_BILLY:
					Sound.Instance.PlaySound("billy_skill_1");
					SetPower (0.03f);
					// BILLY's DASH_ATTACK_2 is a hop instead of a lunge, flown by ProcAttack's
					// DASH_ATTACK_2 case at 250 forward.
					SetJumpValue(300);
					break;
				case CHAR.CHAR_DEVIL:
					Sound.Instance.PlaySound("devil_skill");
					SetPower (0.03f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_NINJA:
					Sound.Instance.PlaySound("ninja_skill");
					SetPower (0.03f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_GAE:
					Sound.Instance.PlaySound("gae_3");
					SetPower (0.03f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_BAE:
					Sound.Instance.PlaySound("bae_skill");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_TOKI:
					Sound.Instance.PlaySound("toki_1");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_MOAI:
					Sound.Instance.PlaySound("moai_skill");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_ROBOTO:
					Sound.Instance.PlaySound("roboto_1");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_IYORI:
					Sound.Instance.PlaySound("iyori_skill");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_SUPERGARIO:
					Sound.Instance.PlaySound("supergario_skill");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_BRLEE:
					Sound.Instance.PlaySound("brlee_skill");
					SetPower (0.04f);
					SetDashSpeed(290, 250);
					break;
				case CHAR.CHAR_GARIUS:
					Sound.Instance.PlaySound("garius_skill");
					SetPower (0.09f);
					SetDashSpeed(390, 250);
					break;
				}
				Ani(ANI.ANI_DASHKICK);
			}
			else if (pMove == MOVE.SPECIAL_SKILL)
			{
			}

			// Jump attacks keep the JUMP_* state so that ProcMove keeps flying the jump. Landing
			// then clears the attack through ProcJump.
			if (pMove != MOVE.JUMP_ATTACK1 && pMove != MOVE.JUMP_ATTACK2)
				m_iMove = pMove;

			m_bMoveFlag = true;
			m_bAttackFlag = true;
			// Restore runs at the start of every attack. CheckCrash calls SetATTClear on a frame's
			// box once it connects, and SUPERGARIO's second bounce calls Restore again.
			m_pCol.Restore();
		}

		/// <summary>
		/// Advances the attack named by m_iMove. Ground moves end when the animation ends. Airborne
		/// moves ignore the animation's end and finish when ProcJump lands. Some cases also spawn a
		/// Jang at a set frame.
		/// </summary>
		void ProcAttack()
		{
			switch (m_iMove)
			{
			// Punches, kicks, dash attacks and SPECIAL_SKILL all end when the animation ends.
			default:
				if (m_pAni._end_motion((int)m_iAniNumber))
				{
					ClearFlag();
					Ani(ANI.ANI_STAND);
				}
				break;
			case MOVE.SKILL_1 :
				switch (m_iCharacter)
				{	
				default:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
					ClearFlag();
					Ani(ANI.ANI_STAND);
					}
					break;
				case CHAR.CHAR_BILLY:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					
					// Ani_cnt == 0 limits the spawn to the first tick of frame 3, so one Jang
					// appears per skill. It sits 73 units ahead in the facing direction and 32 up.
					if (m_pAni.GetNow_Motion() == 3 && m_pAni.Ani_cnt == 0)
					{
						if (m_iDir == DIR.DIR_RIGHT) JangManager.g_JangMgr.AddJang(m_fX + 73, m_fY + 32,  m_iUserIndex, m_iJANGTYPE_BILLY, m_iTeam, (int)m_iDir);
						else JangManager.g_JangMgr.AddJang(m_fX - 73, m_fY + 32,  m_iUserIndex, m_iJANGTYPE_BILLY, m_iTeam, (int)m_iDir);
					}
				break;

				case CHAR.CHAR_NINJA:
					// NINJA's result from _end_motion is ignored: the skill lasts as long as the
					// jump.
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(0, 0, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					if (m_pAni.GetNow_Motion() == 2 && m_pAni.Ani_cnt == 0)
					{
						if (m_iDir == DIR.DIR_RIGHT) JangManager.g_JangMgr.AddJang(m_fX + 15, m_fY + 50,  m_iUserIndex, 1, m_iTeam, (int)m_iDir);
						else JangManager.g_JangMgr.AddJang(m_fX - 15, m_fY + 50,  m_iUserIndex, 1, m_iTeam, (int)m_iDir);
					}
					break;

				case CHAR.CHAR_GAE:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					// GAE spawns twice, on the first tick of frame 4 and again on frame 6.
					if (m_pAni.GetNow_Motion() == 4 || m_pAni.GetNow_Motion() == 6)
					{
						if (m_pAni.Ani_cnt == 0) 
						{
							if (m_iDir == DIR.DIR_RIGHT) JangManager.g_JangMgr.AddJang(m_fX + 60, m_fY + 34,  m_iUserIndex, 2, m_iTeam, (int)m_iDir);
							else JangManager.g_JangMgr.AddJang(m_fX - 60, m_fY + 34,  m_iUserIndex, 2, m_iTeam, (int)m_iDir);
						}
					}
					break;

				case CHAR.CHAR_BAE:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					if (m_pAni.GetNow_Motion() == 1 && m_pAni.Ani_cnt == 0)
					{
						if (m_iDir == DIR.DIR_RIGHT) JangManager.g_JangMgr.AddJang(m_fX + 49, m_fY + 56,  m_iUserIndex, 3, m_iTeam, (int)m_iDir);
						else JangManager.g_JangMgr.AddJang(m_fX - 49, m_fY + 56,  m_iUserIndex, 3, m_iTeam, (int)m_iDir);
					}
					break;

				case CHAR.CHAR_TOKI:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					if (m_pAni.GetNow_Motion() == 5 && m_pAni.Ani_cnt == 0)
					{
						if (m_iDir == DIR.DIR_RIGHT) JangManager.g_JangMgr.AddJang(m_fX + 56, m_fY + 28,  m_iUserIndex, 4, m_iTeam, (int)m_iDir);
						else JangManager.g_JangMgr.AddJang(m_fX - 56, m_fY + 28,  m_iUserIndex, 4, m_iTeam, (int)m_iDir);
					}
					break;

				case CHAR.CHAR_ROBOTO:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					if (m_pAni.GetNow_Motion() == 2 && m_pAni.Ani_cnt == 0)
					{
						if (m_iDir == DIR.DIR_RIGHT) JangManager.g_JangMgr.AddJang(m_fX + 65, m_fY + 40,  m_iUserIndex, 5, m_iTeam, (int)m_iDir);
						else JangManager.g_JangMgr.AddJang(m_fX - 65, m_fY + 40,  m_iUserIndex, 5, m_iTeam, (int)m_iDir);
					}
					break;

				case CHAR.CHAR_IYORI:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					if (m_pAni.GetNow_Motion() == 2 && m_pAni.Ani_cnt == 0)
					{
						if (m_iDir == DIR.DIR_RIGHT) JangManager.g_JangMgr.AddJang(m_fX + 52, m_fY,  m_iUserIndex, 6, m_iTeam, (int)m_iDir);
						else JangManager.g_JangMgr.AddJang(m_fX - 52, m_fY,  m_iUserIndex, 6, m_iTeam, (int)m_iDir);
					}
					break;

				case CHAR.CHAR_SUPERGARIO:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					if (m_pAni.GetNow_Motion() == 1 && m_pAni.Ani_cnt == 0)
					{
						if (m_iDir == DIR.DIR_RIGHT) JangManager.g_JangMgr.AddJang(m_fX + 48, m_fY,  m_iUserIndex, 7, m_iTeam, (int)m_iDir);
						else JangManager.g_JangMgr.AddJang(m_fX - 48, m_fY,  m_iUserIndex, 7, m_iTeam, (int)m_iDir);
					}
					break;

				case CHAR.CHAR_BRLEE:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					if (m_pAni.GetNow_Motion() == 3 && m_pAni.Ani_cnt == 0)
					{
						if (m_iDir == DIR.DIR_RIGHT) JangManager.g_JangMgr.AddJang(m_fX + 84, m_fY + 30,  m_iUserIndex, 8, m_iTeam, (int)m_iDir);
						else JangManager.g_JangMgr.AddJang(m_fX - 84, m_fY + 30,  m_iUserIndex, 8, m_iTeam, (int)m_iDir);
					}
					break;

				case CHAR.CHAR_GARIUS:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					if (m_pAni.GetNow_Motion() == 4 && m_pAni.Ani_cnt == 0)
					{
						if (m_iDir == DIR.DIR_RIGHT) JangManager.g_JangMgr.AddJang(m_fX + 96, m_fY + 55,  m_iUserIndex, 9, m_iTeam, (int)m_iDir);
						else JangManager.g_JangMgr.AddJang(m_fX - 96, m_fY + 55,  m_iUserIndex, 9, m_iTeam, (int)m_iDir);
					}
					break;
				}
				break;
			case MOVE.SKILL_2 :
				switch (m_iCharacter)
				{	
				default:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					break;
				case CHAR.CHAR_BILLY:
					m_pAni._end_motion((int)m_iAniNumber);
					// BILLY stays grounded through frames 0 to 2, then flies from frame 3 at 200
					// forward with the 400 launch set in SetAttack. The landing sound plays when
					// ProcJump reports touchdown.
					if (ProcJump(3, 200, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_DEVIL:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(1, 200, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_NINJA:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(0, 100, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_GAE:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(1, 200, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_BAE:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(0, 200, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_TOKI:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(4, 250, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_MOAI:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(3, 250, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_ROBOTO:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(1, 200, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_IYORI:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(2, 300, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_BRLEE:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(0, 350, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_GARIUS:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(1, 300, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				}
				break;
			case MOVE.SKILL_3 :
				switch (m_iCharacter)
				{	
				default:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					break;
				case CHAR.CHAR_IYORI:
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(4, 200, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				case CHAR.CHAR_SUPERGARIO:
					// SUPERGARIO steps with _Ani rather than _end_motion, so the animation's end
					// never finishes this skill; only the second landing does.
					m_pAni._Ani((int)m_iAniNumber);
					if (m_iAttackCount == 0)
					{
						// First landing: bClear is false, so the state survives. The fighter
						// relaunches at 400, and the collision data is restored so the second
						// bounce can hit.
						if (ProcJump(0, 400, false))
						{
							Sound.Instance.PlaySound("badak");
							m_iAttackCount = 1;

							SetJumpValue(400);
							m_pCol.Restore();
						}
					}
					else if (m_iAttackCount == 1)
					{
						// Second landing with bClear true returns the fighter to standing.
						if (ProcJump(0, 400, true))
						{
							Sound.Instance.PlaySound("badak");
						}
					}
					break;
				}
				break;
			case MOVE.SKILL_4 :
				switch (m_iCharacter)
				{	
				case CHAR.CHAR_NINJA:
					// NINJA's SKILL_4 is an airborne attack flown at 250 forward from its 450
					// launch.
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(0, 250, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				default:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					break;
				}
					break;
			case MOVE.DASH_ATTACK_2 :
				switch (m_iCharacter)
				{	
				case CHAR.CHAR_BILLY:
					// Flies BILLY's DASH_ATTACK_2 hop from SetAttack until landing.
					m_pAni._end_motion((int)m_iAniNumber);
					if (ProcJump(0, 250, true))
					{
						Sound.Instance.PlaySound("badak");
					}
					break;
				default:
					if (m_pAni._end_motion((int)m_iAniNumber))
					{
						ClearFlag();
						Ani(ANI.ANI_STAND);
					}
					break;
				}
					break;
			}		
		}

		/// <summary>
		/// Puts the fighter into a hit reaction facing iDir. Callers pass the direction opposite to
		/// the attacker's, so the victim faces the attacker and ProcDamage pushes it backward.
		/// </summary>
		public void SetDamage(ATTACK eDamage, DIR iDir)
		{
			// A fighter already bouncing on the floor ignores further hits. CheckCrash's >=
			// DAMAGE_3 test catches this too.
			if (m_iMove == MOVE.DAMAGE_3) return ;

			// A hit in the air, or while attacking or dashing, knocks the fighter down.
			bool bFall = m_fY > -60 || m_bAttackFlag || m_bDashFlag;
			// bFall has to be read before this call, because ClearFlag resets m_bAttackFlag and
			// m_bDashFlag.
			ClearFlag();
			m_bMoveFlag = true;
			m_bDamageFlag = true;
			m_iDamageType = eDamage;
			m_fMoveX = 0;
			
			// Cancelling the lunge stops an interrupted dash attack from carrying the victim
			// forward.
			m_fDashX = 0;
			m_fDashGravity = 0;

			SetDir (iDir);

			// A light hit is upgraded to a knockdown when the victim is airborne, attacking or
			// dashing.
			if (m_iDamageType == ATTACK.ATT_STAND)
			{
				if (bFall)
				{
					m_iDamageType = ATTACK.ATT_FALL;
				}
			}

			switch (m_iDamageType)
			{
			case ATTACK.ATT_STAND :
				m_iMove = MOVE.DAMAGE_1;
				Ani(ANI.ANI_DAMAGE1);
				break;

			// Both fall types launch upward at 350.5. They differ only in how fast ProcDamage
			// slides the victim back: 100.5 for FALL and 500.5 for FAR_FALL.
			case ATTACK.ATT_FALL :
			case ATTACK.ATT_FAR_FALL :
				m_iMove = MOVE.DAMAGE_2;
				SetJumpPower (350.5f, BASE_GRAVITY);
				Ani (ANI.ANI_DAMAGE2);
				break;

			// Starts with a downward speed, so a grounded victim lands in ProcDamage almost at
			// once and goes straight to the floor bounce.
			case ATTACK.ATT_DOWN_BLOW :
				m_iMove = MOVE.DAMAGE_2;
				SetJumpPower (-450.5f, BASE_GRAVITY);
				Ani (ANI.ANI_DAMAGE2);
				break;
			}
		}

		/// <summary>
		/// Converts a per-second speed to this tick's step and signs it by facing: positive when
		/// facing right.
		/// </summary>
		public void ProcAddX(float fx)
		{
			if (m_iDir == DIR.DIR_RIGHT) AddX(GetAddX(fx));
			else AddX (-GetAddX(fx));
		}

		/// <summary>
		/// Every push that goes through here also becomes m_fSpeedX, which the edge scrolling and
		/// OnTriggerStay push-back then use. AddX(-4), for example, leaves m_fSpeedX at -4, and
		/// both users take its absolute value.
		/// </summary>
		public void AddX(float fx)
		{
			m_fX += fx;
			m_fSpeedX = fx;
		}

		/// <summary>
		/// Scales a per-second speed by Time.deltaTime to get this tick's step.
		/// </summary>
		float GetAddX(float xx)
		{
			return xx * Time.deltaTime;
		}

		/// <summary>
		/// Moves the victim backward, away from its facing, until the reaction ends. Airborne
		/// reactions fly with ProcJump and bClear false, so landing switches to the floor bounce
		/// (DAMAGE_3, launched at 250) instead of standing.
		/// </summary>
		void ProcDamage()
		{
			switch (m_iDamageType)
			{
			// Stagger: facing right, the victim moves -100×Time.deltaTime per tick until the
			// DAMAGE1 animation ends, then stands.
			case ATTACK.ATT_STAND :
				if (m_iDir == DIR.DIR_RIGHT) AddX (-GetAddX(100));
				else AddX (GetAddX(100));

				if (m_pAni._end_motion((int)m_iAniNumber))
				{
					ClearFlag();
					Ani(ANI.ANI_STAND);
				}
			break;
			case ATTACK.ATT_FALL :
				m_pAni._end_motion((int)m_iAniNumber);
				if (ProcJump(0, 0, false))
				{
					Sound.Instance.PlaySound("koong");
					SetJumpPower (250, BASE_GRAVITY);
					m_iMove = MOVE.DAMAGE_3;
					m_bDamageFlag = true;
					Ani(ANI.ANI_DAMAGE3);
				}
				else
				{
					// Knockback while airborne, away from the attacker.
					if (m_iDir == DIR.DIR_RIGHT) AddX (-GetAddX(100.5f));
					else AddX (GetAddX(100.5f));
				}
					break;
			case ATTACK.ATT_FAR_FALL :
				m_pAni._end_motion((int)m_iAniNumber);
				if (ProcJump(0, 0, false))
				{
					Sound.Instance.PlaySound("koong");
					SetJumpPower (250, BASE_GRAVITY);
					m_iMove = MOVE.DAMAGE_3;
					m_bDamageFlag = true;
					Ani(ANI.ANI_DAMAGE3);
				}
				else
				{
					// FAR_FALL throws the victim back five times as fast as FALL.
					if (m_iDir == DIR.DIR_RIGHT) AddX (-GetAddX(500.5f));
					else AddX (GetAddX(500.5f));
				}
				break;
			case ATTACK.ATT_DOWN_BLOW :
				m_pAni._end_motion((int)m_iAniNumber);
				if (ProcJump(0, 0, false))
				{
					Sound.Instance.PlaySound("koong");
					SetJumpPower (250, BASE_GRAVITY);
					m_iMove = MOVE.DAMAGE_3;
					m_bDamageFlag = true;
					Ani(ANI.ANI_DAMAGE3);
				}
				else
				{
					if (m_iDir == DIR.DIR_RIGHT) AddX (-GetAddX(50.5f));
					else AddX (GetAddX(50.5f));
				}
				break;
			}
		}
		
		/// <summary>
		/// The per-tick state machine. Ground moves step their animation and position, and attack
		/// and damage states hand off to ProcAttack and ProcDamage. The knockdown chain goes
		/// DAMAGE_3, then NOOPKI, then STANDUP, then STAND.
		/// </summary>
		public void ProcMove()
		{
			switch (m_iMove)
			{
			case MOVE.STAND:
				m_pAni._Ani( (int)m_iAniNumber);
				break;
				
			// m_fSpeedX holds the step size without a sign here, while AddX stores a signed value.
			// Its users take the absolute value either way.
			case MOVE.LEFT_WALK:
				m_pAni._Ani( (int)m_iAniNumber);
				m_fX -= GetWalkSpeed();
				m_fSpeedX = GetWalkSpeed();
				break;
				
			case MOVE.RIGHT_WALK:
				m_pAni._Ani( (int)m_iAniNumber);
				m_fX += GetWalkSpeed();
				m_fSpeedX = GetWalkSpeed();
				break;
				
			case MOVE.LEFT_DASH:
				m_pAni._Ani( (int)m_iAniNumber);
				m_fX -= GetDashSpeed();
				m_fSpeedX = GetDashSpeed();
				ProcDash();
				break;
			
			case MOVE.RIGHT_DASH:
				m_pAni._Ani( (int)m_iAniNumber);
				m_fX += GetDashSpeed();
				m_fSpeedX = GetDashSpeed();
				ProcDash();
				break;
				
			// LEFT means travel to the left whatever the facing. KeyProc and AI pick the value
			// that moves away from the opponent.
			case MOVE.LEFT_BACK_DASH:
				m_pAni._Ani( (int)m_iAniNumber);
				if (ProcJump(0, 0, true))
				{
					Sound.Instance.PlaySound("badak");
					// On landing the KeyCommand command state is reset by InitCommand, except when
					// m_bEndingFlag is set.
					if (!Global.Instance.m_bEndingFlag) KeyCommand.g_Key.InitCommand();
				}
				m_fX -= GetDashSpeed();
				m_fSpeedX = GetDashSpeed();
				break;
				
			case MOVE.RIGHT_BACK_DASH:
				m_pAni._Ani( (int)m_iAniNumber);
				if (ProcJump(0, 0, true))
				{
					Sound.Instance.PlaySound("badak");
					if (!Global.Instance.m_bEndingFlag) KeyCommand.g_Key.InitCommand();
				}
				m_fX += GetDashSpeed();
				m_fSpeedX = GetDashSpeed();
				break;
				
			case MOVE.JUMP_UP:
				m_pAni._end_motion((int)m_iAniNumber);
				if (ProcJump(0, 0, true))
				{
					Sound.Instance.PlaySound("badak");
				}
				break;
			
			// A jump started from a dash keeps m_bDashFlag, so it travels at dash speed; otherwise
			// it travels at walk speed.
			case MOVE.JUMP_RIGHT:
				m_pAni._end_motion((int)m_iAniNumber);
				if (ProcJump(0, 0, true))
				{
					Sound.Instance.PlaySound("badak");
				}
				if (m_bDashFlag)
				{
					m_fX += GetDashSpeed();
					m_fSpeedX = GetDashSpeed();
				} else
				{
					m_fX += GetWalkSpeed();
					m_fSpeedX = GetWalkSpeed();
				}
				break;
				
			case MOVE.JUMP_LEFT:
				m_pAni._end_motion((int)m_iAniNumber);
				if (ProcJump(0, 0, true))
				{
					Sound.Instance.PlaySound("badak");
				}
				if (m_bDashFlag)
				{
					m_fX -= GetDashSpeed();
					m_fSpeedX = GetDashSpeed();
				} else
				{
					m_fX -= GetWalkSpeed();
					m_fSpeedX = GetWalkSpeed();
				}
				break;
			
			// For JUMP_ATTACK1 and JUMP_ATTACK2 m_iMove stays JUMP_*, so they never reach
			// ProcAttack.
			case MOVE.PUNCH_1:
			case MOVE.PUNCH_2:
			case MOVE.KICK_1:
			case MOVE.KICK_2:
			case MOVE.SKILL_1:
			case MOVE.SKILL_2:
			case MOVE.SKILL_3:
			case MOVE.SKILL_4:
			case MOVE.SPECIAL_SKILL:
				ProcAttack();
				break;
			
			case MOVE.DASH_ATTACK_1:
			case MOVE.DASH_ATTACK_2:
				ProcAttack();
				break;
				
			case MOVE.DAMAGE_1:
			case MOVE.DAMAGE_2:
				ProcDamage();
				break;
			// The floor bounce after any knockdown slides back at 50.5. Landing leads to NOOPKI,
			// and the fighter is immune to hits throughout.
			case MOVE.DAMAGE_3 :
				m_pAni._end_motion((int)m_iAniNumber);
				if (ProcJump(0, 0, false))
				{
					m_iMove = MOVE.NOOPKI;
					m_bDamageFlag = true;
					Ani(ANI.ANI_NOOPKI);
				}
				else
				{
					if (m_iDir == DIR.DIR_RIGHT) AddX (-GetAddX(50.5f));
					else AddX (GetAddX(50.5f));
				}
				break;
			// When the animation ends the fighter is snapped to the ground.
			case MOVE.NOOPKI :
				if (m_pAni._end_motion((int)m_iAniNumber))
				{
					m_bDamageFlag = true;
					m_fY = -60;
					
					if (!Global.Instance.m_bEndingFlag)
					{
						// If this fighter's team HP is zero or less, the fighter stays in NOOPKI
						// and never stands up. This check is skipped while m_bEndingFlag is set.
						if (m_iTeam == 0)
						{
							if (GameManager.g_GameMgr.m_pHPBar[0].GetComponent<HP_bar>().m_fHP <= 0)
							{
								return ;
							}
						}
						else
						{
							if (GameManager.g_GameMgr.m_pHPBar[1].GetComponent<HP_bar>().m_fHP <= 0)
							{
								return ;
							}
						}
					}


					Ani(ANI.ANI_STANDUP);
					m_iMove = MOVE.STANDUP;
				}
				break;
			// Standing up clears the hit count, so the next combo again needs five hits for a
			// forced knockdown.
			case MOVE.STANDUP :
				if (m_pAni._end_motion((int)m_iAniNumber))
				{
					m_iDamageCount = 0;
					ClearFlag();
					Ani(ANI.ANI_STAND);
					if (m_iUserIndex != Global.Instance.m_iMyIndex)
					{
						// At m_iLevel 200, 50 or 14, a fighter other than the local player tries
						// to guard as soon as it is up.
						if (Global.Instance.m_iLevel == 200 || Global.Instance.m_iLevel == 50 || Global.Instance.m_iLevel == 14)
						{
							SetGuard ();
						}
					}
				}
				break;
				
			// OPENING, set through SetEtcMove, ends with its animation. WINNER has no case here,
			// so it lasts until something else calls ClearFlag.
			case MOVE.OPENING:
				if (m_pAni._end_motion((int)m_iAniNumber))
				{
					ClearFlag();
					Ani(ANI.ANI_STAND);
				}
				break;
			}
		}
		
		/// <summary>
		/// Computer control, called from outside once per tick. Decisions are made only while
		/// standing. Busy states either take a follow-up attack or, for walks (which IsMove does
		/// not count), run the m_iMoveCount timer.
		/// </summary>
		public void AI()
		{
			// AI runs only during the SUN_FIGHT2 phase, or at any time while m_bEndingFlag is set.
			if (!Global.Instance.m_bEndingFlag && GameManager.g_GameMgr.m_iGameSun != GameManager.SUN.SUN_FIGHT2) return ;

			float ox = UserManager.g_UserMgr.GetOtherX(m_iUserIndex);
			m_fDistance = Global.Instance.GetDistance(m_fX, ox);

			if (IsMove() )
			{
				// The guard is dropped as soon as the opponent stops attacking.
				if (m_bGuardFlag && !UserManager.g_UserMgr.GetOtherUserAttackFlag(m_iUserIndex))
				{
					ClearFlag();
					Ani(ANI.ANI_STAND);
				}
				
				// A jump becomes a jump attack within 150 units, and a dash becomes a dash attack
				// within 200, each chosen at even odds. The m_bAttackFlag check allows only one
				// per jump or dash.
				if (m_bJumpFlag && m_fDistance <= 150 && !m_bAttackFlag)
				{
					if (Global.Instance.random(2) == 0) SetAttack (MOVE.JUMP_ATTACK1);
					else SetAttack(MOVE.JUMP_ATTACK2);
				}
				if (m_bDashFlag && m_fDistance <= 200 && !m_bAttackFlag)
				{
					if (Global.Instance.random(2) == 0) SetAttack (MOVE.DASH_ATTACK_1);
					else SetAttack(MOVE.DASH_ATTACK_2);
				}
			} else if (m_iMove == MOVE.STAND)
			{

				// Only rolls 0, 1 and 4 to 11 lead to an action below. A larger m_iLevel widens
				// the roll and makes each action rarer, and the ending sequence always rolls over
				// 14.
				if (Global.Instance.m_bEndingFlag) m_iRandomMove = Global.Instance.random(14);
				else m_iRandomMove = Global.Instance.random(Global.Instance.m_iLevel);

				// Close range (120 or less): roll 4 punches, 5 kicks, 6 back-dashes, 7 uses
				// SKILL_2 and 8 uses SKILL_4.
				if (m_fDistance <= 120)
				{
					if (m_iRandomMove == 4)
					{
						SetAttack(MOVE.PUNCH_1);
					}
					else if (m_iRandomMove == 5)
					{
						SetAttack(MOVE.KICK_1);
					}
					else if (m_iRandomMove == 6)
					{
						// Facing left means the opponent is on the left, so RIGHT_BACK_DASH moves
						// away from it.
						if (GetDir() == DIR.DIR_LEFT)
						{
							SetBackDash(MOVE.RIGHT_BACK_DASH);
						}
						else
						{
							SetBackDash(MOVE.LEFT_BACK_DASH);
						}
					}
					else if (m_iRandomMove == 7)
					{
						SetAttack(MOVE.SKILL_2);
					}
					else if (m_iRandomMove == 8)
					{
						SetAttack(MOVE.SKILL_4);
					}
				}

				// When the opponent has a Jang out, the fighter jumps over it or guards: jumping
				// is more likely (70%) beyond 224 units and less likely (30%) within. These calls
				// run after the close-range block and can override the move it set.
				if (JangManager.g_JangMgr.GetOtherJang(m_iUserIndex) != null)
				{
					if (m_fDistance > 224)
					{
						if (Global.Instance.GetProbabilty (0.7f))
						{
							SetJump (MOVE.JUMP_UP);
							// 0.4 × 0.5 gives a 20% chance of turning the straight jump into a
							// jump toward the facing direction.
							if (Global.Instance.GetProbabilty (0.4) && Global.Instance.GetProbabilty(0.5))
							{
								if (GetDir() == DIR.DIR_LEFT) SetJump (MOVE.JUMP_LEFT);
								else SetJump(MOVE.JUMP_RIGHT);
							}
						}
						else
						{
							SetGuard();
						}
					}
					else
					{
						if (Global.Instance.GetProbabilty (0.3f))
						{
							SetJump (MOVE.JUMP_UP);
							if (Global.Instance.GetProbabilty (0.4) && Global.Instance.GetProbabilty(0.5))
							{
								if (GetDir() == DIR.DIR_LEFT) SetJump (MOVE.JUMP_LEFT);
								else SetJump(MOVE.JUMP_RIGHT);
							}
						}
						else
						{
							SetGuard();
						}
					}
				}

				// Beyond 120 units: roll 0 walks, 1 dashes forward, 9 throws SKILL_1, 10 uses
				// SKILL_3 and 11 uses SKILL_4.
				if (m_fDistance > 120)
				{
					if (m_iRandomMove == 0)
					{
						// STAND + 1 + random(2) gives LEFT_WALK (1) or RIGHT_WALK (2), so the walk
						// direction does not depend on facing.
						m_iMoveRandom = MOVE.STAND  + 1 + Global.Instance.random (2);
						m_iMoveCount  = Global.Instance.random (50) + 30;
						SetWalk (m_iMoveRandom);
					}
					else if (m_iRandomMove == 1)
					{
						m_iMoveCount  = Global.Instance.random (50) + 30;
						if (GetDir() == DIR.DIR_LEFT) 
							SetDash (MOVE.LEFT_DASH);
						else 
							SetDash (MOVE.RIGHT_DASH);
					}
					else if (m_iRandomMove == 9)
					{
						// SKILL_1 is skipped while this fighter's own Jang exists.
						if (JangManager.g_JangMgr.GetJang(m_iUserIndex) == null)
						{
							SetAttack (MOVE.SKILL_1);
						}
					}
					else if (m_iRandomMove == 10)
					{
						SetAttack (MOVE.SKILL_3);
					}
					else if (m_iRandomMove == 11)
					{
						SetAttack (MOVE.SKILL_4);
					}
				}

				// Chance to raise a guard on any standing tick: 5% by default, 10% at level 200,
				// 30% at 50 and 70% at 14. SetGuard still needs the opponent to be attacking.
				float fRate = 0.05f;
				if (Global.Instance.m_iLevel == 200)
				{
					fRate = 0.1f;
				}
				if (Global.Instance.m_iLevel == 50)
				{
					fRate = 0.3f;
				}
				if (Global.Instance.m_iLevel == 14)
				{
					fRate = 0.7f;
				}

				if (Global.Instance.GetProbabilty (fRate))
				{
					m_iMoveCount  = 0;
					SetGuard();
				}
			} else
			{
				// The post-decrement means a count of 30 ends the walk on the 32nd tick, when -1
				// is first compared.
				if (m_iMoveCount-- < 0)
				{
					ClearFlag();
				}
			}
		}

		/// <summary>
		/// True while any busy flag is set or lunge momentum remains. A walk from SetWalk sets only
		/// m_bMoveFlag, so it does not count.
		/// </summary>
		public bool IsMove()
		{
			if (m_bJumpFlag || m_bAttackFlag || m_bDamageFlag || m_bDashFlag || m_bWalkFlag || m_bBackDashFlag || m_bGuardFlag || m_fDashX != 0) return true;
			else return false;
		}

		/// <summary>
		/// Counts as attacking while an attack runs, while this fighter's Jang exists, or while a
		/// jump-attack animation is still recorded.
		/// </summary>
		public bool IsAttack()
		{
			if (m_bAttackFlag || JangManager.g_JangMgr.GetJang(m_iUserIndex) != null || m_iAniNumber == ANI.ANI_JUMPPUNCH || m_iAniNumber == ANI.ANI_JUMPKICK) return true;
			else return false;
		}

		void OnGUI()
		{
		}

		/// <summary>
		/// Tests the opponent's (pUser) melee box and Jang against this fighter's body box and
		/// applies the results. pUser is read through its User component, and a null pUser does
		/// nothing.
		/// </summary>
		public void CheckCrash(GameObject pUser)
		{
			if (pUser != null)
			{
				User pOther = pUser.GetComponent<User> ();
				

				if (!Global.Instance.m_bEndingFlag)
				{
				// Hits are ignored in DAMAGE_3, NOOPKI and STANDUP, or once more than 7 hits are
				// counted. The early return skips the Jang checks too, so a Jang is not spent on
				// an immune fighter.
				if (m_iMove >= MOVE.DAMAGE_3 || m_iDamageCount > MAX_DAMAGE) return ;
				}
				else
				{
					if (m_iMove >= MOVE.DAMAGE_3 || m_iDamageCount > MAX_DAMAGE) return;
				}
				


				// The attack box comes from the opponent's current animation and frame.
				int ani = (int)pOther.m_iAniNumber;
				int no = pOther.m_pAni.GetNow_Motion ();
				int x1 = 0, x2 = 0;
				int y1 = 0, y2 = 0;
				int att = 0;

				// Box offsets are measured forward from the opponent. Facing left they are
				// mirrored, and x1 and x2 swap so x1 stays the smaller. With X=100, AX1=10 and
				// AX2=40, facing right gives 110..140 and facing left gives 60..90.
				if (pOther.GetDir () == DIR.DIR_RIGHT)
				{
					x1 = (int)pOther.m_fX + pOther.m_pCol.GetAX1 (ani, no);
					x2 = (int)pOther.m_fX + pOther.m_pCol.GetAX2 (ani, no);
				} else
				{
					x1 = (int)pOther.m_fX - pOther.m_pCol.GetAX2 (ani, no);
					x2 = (int)pOther.m_fX - pOther.m_pCol.GetAX1 (ani, no);
				}
				// The vertical offsets are subtracted from the opponent's Y, and HITCHECK receives
				// the box as (x1, y2, x2, y1) followed by the body box (m_fX-m_iKX, m_fY,
				// m_fX+m_iKX, m_fY+m_iKY).
				y1 = (int)pOther.m_fY - pOther.m_pCol.GetAY1 (ani, no);
				y2 = (int)pOther.m_fY - pOther.m_pCol.GetAY2 (ani, no);
				att = pOther.m_pCol.GetATT (ani, no);

				// A frame whose attack value is 0 cannot hit, even when the boxes overlap.
				if (Global.Instance.HITCHECK (x1 , y2, x2, y1, m_fX - m_iKX, m_fY, m_fX + m_iKX, m_fY + m_iKY) && att > 0)
				{
					// The box of this animation frame is cleared as soon as it connects, so it
					// cannot hit again on the following ticks.
					pOther.m_pCol.SetATTClear (ani, no);
					// A guard works only when the fighters face opposite ways, that is, toward
					// each other. A blocked melee hit costs no HP and puts both fighters in 150 ms
					// of hit-stop.
					if (m_bGuardFlag && GetDir() != pOther.GetDir())
					{
						Sound.Instance.PlaySound ("guard");
						int iRandomX = Global.Instance.random(m_iKX * 2) + (int)m_fX - m_iKX;
						int iRandomY = Global.Instance.random(m_iKY) + (int)m_fY;
						EffectManager.g_EffectMgr.AddEffect(iRandomX, iRandomY, 3);
						pOther.SetHitTime(150);
						SetHitTime(150);
					}
					else
					{
						float fHitTime = 150;
						if (!Global.Instance.m_bEndingFlag)
						{
						// Team 1's fighter loses HP from bar 1 and any other team from bar 0. A
						// knockout forces a fall, and if the match is not already finishing, it
						// starts 700 ms of hit-stop and calls InitFinish with YOU_WIN for team 1
						// or YOU_LOSE otherwise. No HP is lost while m_bEndingFlag is set.
						if (m_iTeam == 1)
						{
							GameManager.g_GameMgr.m_pHPBar[1].GetComponent<HP_bar>().AddHP(-pOther.GetPower());
							if (GameManager.g_GameMgr.m_pHPBar[1].GetComponent<HP_bar>().m_fHP <= 0) 
							{
								att = (int)ATTACK.ATT_FALL;
								if (GameManager.g_GameMgr.m_iGameSun != GameManager.SUN.SUN_FINISH)
								{
									fHitTime = 700;
									GameManager.g_GameMgr.InitFinish (GameManager.g_GameMgr.YOU_WIN);
								}
							}
						}
						else
						{
							GameManager.g_GameMgr.m_pHPBar[0].GetComponent<HP_bar>().AddHP(-pOther.GetPower());
							if (GameManager.g_GameMgr.m_pHPBar[0].GetComponent<HP_bar>().m_fHP <= 0) 
							{
								att = (int)ATTACK.ATT_FALL;
								if (GameManager.g_GameMgr.m_iGameSun != GameManager.SUN.SUN_FINISH)
								{
									fHitTime = 700;
									GameManager.g_GameMgr.InitFinish (GameManager.g_GameMgr.YOU_LOSE);
								}
							}
						}
						}
						// The hit count goes up before the check, so hits 1 to 4 stagger and the
						// 5th is forced to ATT_FALL.
						m_iDamageCount++;
						if (m_iDamageCount > MAX_DOWN_DAMAGE) att = (int)ATTACK.ATT_FALL;
						string[] sound = {"damage1",
							"damage2",
							"damage3",
							"damage4"};

						Sound.Instance.PlaySound (sound[Global.Instance.random(sound.Length)]);
						int iRandomX = Global.Instance.random(m_iKX * 2) + (int)m_fX - m_iKX;
						int iRandomY = Global.Instance.random(m_iKY) + (int)m_fY;

						// A 30% chance adds effect 2, and then exactly one of effects 0 or 1 is
						// added at even odds, at a random point inside the body box.
						if (Global.Instance.GetProbabilty (0.3))
						{
							EffectManager.g_EffectMgr.AddEffect(iRandomX, iRandomY, 2);
						}
						if (Global.Instance.GetProbabilty(0.5))
						{
							EffectManager.g_EffectMgr.AddEffect(iRandomX, iRandomY, 0);
						}
						else
						{
							EffectManager.g_EffectMgr.AddEffect(iRandomX, iRandomY, 1);
						}

						// SetDamage runs before SetHitTime on purpose: its ClearFlag clears
						// m_bHitTimeFlag, which would cancel hit-stop started earlier. The
						// attacker's SetHitTime does nothing if the attacker is already in
						// hit-stop.
						if (pOther.GetDir () == DIR.DIR_RIGHT) SetDamage((ATTACK)att, DIR.DIR_LEFT);
						else SetDamage((ATTACK)att, DIR.DIR_RIGHT);
						pOther.SetHitTime(fHitTime);
						SetHitTime(fHitTime);
					}
				}

				// Jang checks: the opponent's Jang against this body, then against this fighter's
				// own Jang.
				GameObject pCrashJang = JangManager.g_JangMgr.GetJang(pOther.m_iUserIndex);
				GameObject pJang = JangManager.g_JangMgr.GetJang (m_iUserIndex);
				if (pCrashJang != null)
				{
					Jang pOtherJang = pCrashJang.GetComponent<Jang>();

					// The Jang is treated as a 30×30 square around its position.
					if (Global.Instance.HITCHECK(pOtherJang.m_fX - 15, pOtherJang.m_fY - 15, pOtherJang.m_fX + 15, pOtherJang.m_fY + 15, m_fX - m_iKX, m_fY, m_fX + m_iKX, m_fY + m_iKY))
					{
						// A Jang that touches this fighter is used up, whether it is blocked or
						// not.
						pOtherJang.m_bLife = false;

						// Two different enums are compared as ints, which relies on Jang.DIR using
						// the same numbers as DIR here.
						if (m_bGuardFlag && (int)GetDir() != (int)pOtherJang.m_iDir)
						{
							Sound.Instance.PlaySound ("guard");
							int iRandomX = Global.Instance.random(m_iKX * 2) + (int)m_fX - m_iKX;
							int iRandomY = Global.Instance.random(m_iKY) + (int)m_fY;
							EffectManager.g_EffectMgr.AddEffect(iRandomX, iRandomY, 3);

							if (!Global.Instance.m_bEndingFlag)
							{
								if (m_iTeam == 1)
								{
									// A blocked Jang still removes 0.01 HP. If that is a knockout
									// the fighter is knocked down and the finish starts, but only
									// when the match was not already finishing.
									GameManager.g_GameMgr.m_pHPBar[1].GetComponent<HP_bar>().AddHP(-0.01f);
									if (GameManager.g_GameMgr.m_pHPBar[1].GetComponent<HP_bar>().m_fHP <= 0)
									{
										if (GameManager.g_GameMgr.m_iGameSun != GameManager.SUN.SUN_FINISH)
										{
											GameManager.g_GameMgr.InitFinish (GameManager.g_GameMgr.YOU_WIN);
											if (pOtherJang.m_iDir == Jang.DIR.DIR_RIGHT) SetDamage(ATTACK.ATT_FALL, DIR.DIR_LEFT);
											else SetDamage(ATTACK.ATT_FALL, DIR.DIR_RIGHT);
											SetHitTime(150);
										}
									}
								}
								else
								{
									GameManager.g_GameMgr.m_pHPBar[0].GetComponent<HP_bar>().AddHP(-0.01f);
									if (GameManager.g_GameMgr.m_pHPBar[0].GetComponent<HP_bar>().m_fHP <= 0) 
									{
										if (GameManager.g_GameMgr.m_iGameSun != GameManager.SUN.SUN_FINISH)
										{
											GameManager.g_GameMgr.InitFinish (GameManager.g_GameMgr.YOU_LOSE);
											if (pOtherJang.m_iDir == Jang.DIR.DIR_RIGHT) SetDamage(ATTACK.ATT_FALL, DIR.DIR_LEFT);
											else SetDamage(ATTACK.ATT_FALL, DIR.DIR_RIGHT);
											SetHitTime(150);
										}
									}
								}
							}
						}
						else
						{
							// An unblocked Jang removes 0.05 HP and staggers, unless it knocks out
							// or it is the fifth consecutive hit, in which case it becomes a fall.
							int iDamageType = (int)ATTACK.ATT_STAND;
							if (!Global.Instance.m_bEndingFlag)
							{
								if (m_iTeam == 1)
								{
									GameManager.g_GameMgr.m_pHPBar[1].GetComponent<HP_bar>().AddHP(-0.05f);
									if (GameManager.g_GameMgr.m_pHPBar[1].GetComponent<HP_bar>().m_fHP <= 0) 
									{
										iDamageType = (int)ATTACK.ATT_FALL;
										if (GameManager.g_GameMgr.m_iGameSun != GameManager.SUN.SUN_FINISH) GameManager.g_GameMgr.InitFinish (GameManager.g_GameMgr.YOU_WIN);
									}
								}
								else
								{
									GameManager.g_GameMgr.m_pHPBar[0].GetComponent<HP_bar>().AddHP(-0.05f);
									if (GameManager.g_GameMgr.m_pHPBar[0].GetComponent<HP_bar>().m_fHP <= 0) 
									{
										iDamageType = (int)ATTACK.ATT_FALL;
										if (GameManager.g_GameMgr.m_iGameSun != GameManager.SUN.SUN_FINISH) GameManager.g_GameMgr.InitFinish (GameManager.g_GameMgr.YOU_LOSE);
									}
								}
							}

							m_iDamageCount++;
							if (m_iDamageCount > MAX_DOWN_DAMAGE) iDamageType = (int)ATTACK.ATT_FALL;

							string[] sound = {"damage1",
								"damage2",
								"damage3",
								"damage4"};

							Sound.Instance.PlaySound (sound[Global.Instance.random(sound.Length)]);
							int iRandomX = Global.Instance.random(m_iKX * 2) + (int)m_fX - m_iKX;
							int iRandomY = Global.Instance.random(m_iKY) + (int)m_fY;

							if (Global.Instance.GetProbabilty (0.3))
							{
								EffectManager.g_EffectMgr.AddEffect(iRandomX, iRandomY, 2);
							}
							if (Global.Instance.GetProbabilty(0.5))
							{
								EffectManager.g_EffectMgr.AddEffect(iRandomX, iRandomY, 0);
							}
							else
							{
								EffectManager.g_EffectMgr.AddEffect(iRandomX, iRandomY, 1);
							}

							if (pOtherJang.m_iDir == Jang.DIR.DIR_RIGHT) SetDamage((ATTACK)iDamageType, DIR.DIR_LEFT);
							else SetDamage((ATTACK)iDamageType, DIR.DIR_RIGHT);
							// Only the victim pauses here; the opponent who threw the Jang gets no
							// hit-stop.
							SetHitTime(150);
						}
					}
					
					// The two Jangs are compared as 60×30 boxes and cancel each other on contact.
					// This check runs only when the opponent has a Jang.
					if (pJang != null)
					{
						Jang pMyJang = pJang.GetComponent<Jang>();
						if (Global.Instance.HITCHECK(pOtherJang.m_fX - 30, pOtherJang.m_fY - 15, pOtherJang.m_fX + 30, pOtherJang.m_fY + 15, pMyJang.m_fX - 30, pMyJang.m_fY - 15, pMyJang.m_fX + 30, pMyJang.m_fY + 15))
						{
							pOtherJang.m_bLife = false;
							pMyJang.m_bLife = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// While overlapping a collider tagged "Player", the fighter is pushed back opposite to its
		/// facing by the size of its last step. This undoes the move that caused the overlap, again
		/// on every physics step until they separate.
		/// </summary>
		void OnTriggerStay(Collider pObj)
		{
			if (pObj.tag == "Player")
			{
				if (GetDir() == DIR.DIR_RIGHT) m_fX -= Mathf.Abs (m_fSpeedX);
				else m_fX += Mathf.Abs (m_fSpeedX);
			}
		}

		void SetJang(int ijangtype)
		{

		}

		/// <summary>
		/// A guard starts only when this fighter is not attacking, the opponent is attacking, this
		/// fighter is on the ground (m_fY at or below -60), and it is standing or walking.
		/// </summary>
		void SetGuard()
		{
			
			if (m_bAttackFlag) return ;

			if (UserManager.g_UserMgr.GetOtherUserAttackFlag(m_iUserIndex) && m_fY <= -60)
			{
				if (m_iMove == MOVE.STAND || m_iMove == MOVE.LEFT_WALK || m_iMove == MOVE.RIGHT_WALK)
				{
					ClearFlag();
					m_bMoveFlag = true;
					m_bGuardFlag = true;
					Ani(ANI.ANI_GUARD);
				}
			}
		}

		/// <summary>
		/// A player's guard holds only while the key pointing away from the facing direction stays
		/// down and the opponent keeps attacking. Releasing either ends it.
		/// </summary>
		void ProcGuard()
		{
			if (!m_bGuardFlag) return ;

			if (GetDir() == DIR.DIR_RIGHT)
			{
				if (!KeyCommand.g_Key.LTKey() || !UserManager.g_UserMgr.GetOtherUserAttackFlag(m_iUserIndex))
				{
					ClearFlag();
					Ani(ANI.ANI_STAND);
				}
			} else
			{
				if (!KeyCommand.g_Key.RTKey() || !UserManager.g_UserMgr.GetOtherUserAttackFlag(m_iUserIndex))
				{
					ClearFlag();
					Ani(ANI.ANI_STAND);
				}
			}
		}

		/// <summary>
		/// Starts a scripted state such as OPENING or WINNER. m_bEtcMoveFlag makes KeyProc ignore
		/// input until ClearFlag runs.
		/// </summary>
		public void SetEtcMove(MOVE pMove)
		{
			ClearFlag();
			m_iMove = pMove;
			m_bEtcMoveFlag = true;
			m_bMoveFlag = true;
		}

		/// <summary>
		/// Converts milliseconds to seconds, so 150 becomes 0.15 s. A call while hit-stop is
		/// already running is ignored, so hit-stop never stacks or extends.
		/// </summary>
		public void SetHitTime(float fTime)
		{
			
			if (m_bHitTimeFlag) return ;
			m_bHitTimeFlag = true;
			m_fHitTimeDelay = fTime * 0.001f;
			m_fHitTime = Time.time;
		}
		
		/// <summary>
		/// Ends hit-stop once the Time.time measured since SetHitTime reaches the delay.
		/// </summary>
		void ProcHitTime()
		{
			if (Time.time - m_fHitTime >= m_fHitTimeDelay)
			{
				m_bHitTimeFlag = false;
			}
		}

		/// <summary>
		/// Places the fighter directly. Process still applies the ±213 clamp on its next tick.
		/// </summary>
		public void SetPos(float x, float y)
		{
			m_fX = x;
			m_fY = y;
		}

		/// <summary>
		/// Starts a movement state by name after clearing all flags.
		/// </summary>
		public void SetMove(MOVE iMove)
		{
			ClearFlag();
			
			switch(iMove)
			{
			case MOVE.STAND:
				Ani(ANI.ANI_STAND);
				break;
				
			case MOVE.LEFT_WALK:
			case MOVE.RIGHT_WALK:
				SetWalk(iMove);
				break;
				
			case MOVE.LEFT_DASH:
			case MOVE.RIGHT_DASH:
				SetDash(iMove);
				break;
				
			case MOVE.LEFT_BACK_DASH:
			case MOVE.RIGHT_BACK_DASH:
				SetBackDash(iMove);
				break;
				
			case MOVE.JUMP_UP:
			case MOVE.JUMP_RIGHT:
			case MOVE.JUMP_LEFT:
				SetJump(iMove);
				break;
				
			// Attack, dash-attack, jump-attack and damage values do nothing beyond ClearFlag, so
			// the fighter is left in STAND with its current animation.
			case MOVE.PUNCH_1:
			case MOVE.PUNCH_2:
			case MOVE.KICK_1:
			case MOVE.KICK_2:
			case MOVE.SKILL_1:
			case MOVE.SKILL_2:
			case MOVE.SKILL_3:
			case MOVE.SKILL_4:
			case MOVE.SPECIAL_SKILL:
				break;
				
			case MOVE.GUARD:
				SetGuard();
				break;
				
			case MOVE.DASH_ATTACK_1:
			case MOVE.DASH_ATTACK_2:
				break;
				
			case MOVE.JUMP_ATTACK1:
			case MOVE.JUMP_ATTACK2:
				break;
				
			case MOVE.DAMAGE_1:
			case MOVE.DAMAGE_2:
				break;
			}
		}
		
}
