/*
 * Calls SpecifyMyType on a lone GameManager, with no scene built, for one name per kind. A
 * "(Clone)" suffix must not change the result, and a name that matches no kind must give
 * NORMAL_SHEEP.
 */
using UnityEngine;
using Xunit;

public class SheepTypeTests
{
	[Theory]
	[InlineData("big_sheep(Clone)", SheepType.BIG_SHEEP)]
	[InlineData("clone_sheep", SheepType.CLONE_SHEEP)]
	[InlineData("child_sheep", SheepType.CHILD_SHEEP)]
	[InlineData("tall_sheep", SheepType.TALL_SHEEP)]
	[InlineData("sphere_sheep", SheepType.SPHERE_SHEEP)]
	[InlineData("mecha_sheep", SheepType.MECHA_SHEEP)]
	[InlineData("monster_sheep", SheepType.MONSTER_SHEEP)]
	[InlineData("speed_sheep", SheepType.SPEED_SHEEP)]
	[InlineData("SSR_sheep", SheepType.SSR_SHEEP)]
	[InlineData("naked_sheep", SheepType.NAKED_SHEEP)]
	[InlineData("cloud_sheep(Clone)", SheepType.CLOUD_SHEEP)]
	[InlineData("normal_sheep", SheepType.NORMAL_SHEEP)]
	[InlineData("female_sheep", SheepType.FEMALE_SHEEP)]
	[InlineData("black_sheep", SheepType.BLACK_SHEEP)]
	[InlineData("pink_sheep", SheepType.PINK_SHEEP)]
	[InlineData("gray_sheep", SheepType.GRAY_SHEEP)]
	[InlineData("stealth_sheep", SheepType.STEALTH_SHEEP)]
	[InlineData("unknown_sheep", SheepType.NORMAL_SHEEP)]
	public void NamePrefixGivesTheKind(string name, SheepType expected)
	{
		// Engine.Reset runs before the GameManager is made, so objects left by other tests play no
		// part in it.
		Engine.Reset();
		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		Assert.Equal(expected, manager.SpecifyMyType(new GameObject(name)));
	}
}
