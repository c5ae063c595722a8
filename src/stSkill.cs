/// <summary>
/// One command entry: the command, facing and key (1 A, 2 B) that start a skill.
/// </summary>
public class stSkill {
	public int CommandType;
	public int Dir;
	public int Skill;
	public int Key;
}
