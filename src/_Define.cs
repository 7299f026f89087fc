/// <summary>
/// The game's tables. WaveEnemy[level][wave] = {count, type}, each level's last wave its boss
/// wave. PlayerSkill[style][row] = {move, damage}, _NumberSkillForEachStyle x levels rows a style.
/// </summary>
public class _Define {
	public const int _NUMBE_ENEMY = 0, _TYPE_ENEMY = 1;
	public const int _MoveSkill = 0, _DameSkill = 1;
	public const int _NumberSkillForEachStyle = 4;
	public const int _LevelTutorial = 1;

	public static int[][][] WaveEnemy = {
		new[] { new[] {1, 0}, new[] {2, 0}, new[] {2, 0}, new[] {1, 0} },
		new[] { new[] {2, 0}, new[] {2, 1}, new[] {3, 1}, new[] {1, 1} },
		new[] { new[] {2, 1}, new[] {3, 1}, new[] {3, 2}, new[] {1, 2} },
		new[] { new[] {3, 1}, new[] {3, 2}, new[] {4, 2}, new[] {1, 3} },
	};

	public static int[][][] PlayerSkill = {
		new[] { new[] {1, 10}, new[] {1, 15}, new[] {1, 20}, new[] {1, 25}, new[] {2, 30}, new[] {2, 35}, new[] {2, 40}, new[] {2, 50} },
		new[] { new[] {1, 10}, new[] {1, 12}, new[] {1, 14}, new[] {1, 16}, new[] {2, 18}, new[] {2, 20}, new[] {2, 22}, new[] {2, 25} },
		new[] { new[] {1, 10}, new[] {1, 13}, new[] {1, 16}, new[] {1, 19}, new[] {2, 22}, new[] {2, 25}, new[] {2, 28}, new[] {2, 32} },
		new[] { new[] {1, 10}, new[] {1, 11}, new[] {1, 12}, new[] {1, 13}, new[] {2, 14}, new[] {2, 15}, new[] {2, 16}, new[] {2, 18} },
	};
}
