/*
 * Names the seventeen sheep kinds. Each value is the kind's index in GlobalVariables.Sheep.
 */

public enum SheepType
{
	NORMAL_SHEEP	= 0,	// 普
	CLONE_SHEEP		= 1,	// コ
	BLACK_SHEEP		= 2,	// 黒
	GRAY_SHEEP		= 3,	// シ
	PINK_SHEEP		= 4,	// 赤
	FEMALE_SHEEP	= 5,	// ♀
	CHILD_SHEEP		= 6,	// 子
	BIG_SHEEP		= 7,	// 進
	MONSTER_SHEEP	= 8,	// モ
	NAKED_SHEEP		= 9,	// 裸
	MECHA_SHEEP		= 10,	// メカ
	SPEED_SHEEP		= 11,	// 超
	SPHERE_SHEEP	= 12,	// 丸
	TALL_SHEEP		= 13,	// 高
	STEALTH_SHEEP	= 14,	// 透
	SSR_SHEEP		= 15,	// 超
	CLOUD_SHEEP		= 16,	// 雲
}
