/*
 * Keeps app-wide state in static fields and builds the seventeen-entry sheep catalogue.
 * InitVariables must run before anything reads Sheep or SheepIcon, because both stay null until
 * then. Each call replaces both arrays with new ones, so earlier entries, icons and Collected
 * values are dropped. The tempo and voice settings are written by the slider handler, and
 * InitVariables does not touch them.
 */
using UnityEngine;

static class GlobalVariables
{
	public static int							SheepCount;
	/// <summary>
	/// A null value means the catalogue is not built yet.
	/// </summary>
	public static SheepData[]					Sheep = null;
	/// <summary>
	/// InitVariables allocates seventeen slots here and fills none of them.
	/// </summary>
	public static GameObject[]					SheepIcon;
	public static GameManager					Manager;
	public static int							TempoSheepCountRead;
	public static bool							SheepReadVoiceOnOff;

	static public void InitVariables()
	{
		// Both arrays use the fixed count seventeen, and the loop bound and indexes 0 to 16 below
		// depend on it, so all three must change together.
		Sheep		= new SheepData[17];
		SheepIcon	= new GameObject[17];

		for( int i = 0; i < 17; i ++ ) 
		{
			// Each slot gets its own object so the assignments below never hit null; Collected
			// keeps its default.
			Sheep[i]			= new SheepData();
		}

		//ひつじデータ
		// 普、コ、黒、シ、赤、♀、子、進、モ、裸、メカ、超、丸、高、透、超、雲
		{
			// Entries follow the order of the abbreviation list above, index 0 through 16.
			Sheep[0].Name		= "普通のひつじ";
			Sheep[0].Explanation= "普通のどこにでもいるひつじ。棒きれを投げたら当たるくらいいます。多分9億匹はいます。";
			// Star is the rarity, from 1 to 7. It does not rise strictly with index: entry 16 has
			// 6 while entry 15 has 7.
			Sheep[0].Star		= 1;
			// Nine of the seventeen entries, this one included, share the body sprite.
			Sheep[0].SpriteName	= "body";
			Sheep[0].SheepAppearInterval = 1.0f;

			Sheep[1].Name		= "クローンひつじ";
			Sheep[1].Explanation= "普通のひつじのクローンです。普通のひつじとはほとんど見分けがつきませんが、少し行動が変わっています。";
			Sheep[1].Star		= 1;
			Sheep[1].SpriteName	= "body";
			Sheep[1].SheepAppearInterval = 1.0f;

			Sheep[2].Name		= "黒ひつじ";
			Sheep[2].Explanation= "黒ひつじです。黒執事ではありません。";
			Sheep[2].Star		= 1;
			Sheep[2].SpriteName	= "body";
			Sheep[2].SheepAppearInterval = 1.0f;

			Sheep[3].Name		= "シロナガスゴマフひつじ";
			Sheep[3].Explanation= "そこいらに結構いっぱいいます。";
			Sheep[3].Star		= 1;
			Sheep[3].SpriteName	= "body";
			Sheep[3].SheepAppearInterval = 1.0f;

			Sheep[4].Name		= "赤い彗星ひつじ";
			Sheep[4].Explanation= "スピードが結構速いです。量産型（普通のひつじ）の3倍のスピードです。嘘。1.8倍です。つのがチャームポイント。";
			Sheep[4].Star		= 1;
			Sheep[4].SpriteName	= "body";
			Sheep[4].SheepAppearInterval = 1.0f;

			Sheep[5].Name		= "普通のひつじ（♀）";
			Sheep[5].Explanation= "普通のどこにでもいるひつじの女の子。数が少ないので体育会系の運動部のマネージャー的存在です。";
			Sheep[5].Star		= 2;
			Sheep[5].SpriteName	= "body_female";
			Sheep[5].SheepAppearInterval = 1.0f;

			Sheep[6].Name		= "こひつじ";
			Sheep[6].Explanation= "ジンギスカン鍋で言うところのラム肉です。";
			Sheep[6].Star		= 2;
			Sheep[6].SpriteName	= "body";
			Sheep[6].SheepAppearInterval = 1.0f;

			Sheep[7].Name		= "進撃のひつじ";
			Sheep[7].Explanation= "襲われたらとても怖いです。";
			Sheep[7].Star		= 2;
			Sheep[7].SpriteName	= "body";
			Sheep[7].SheepAppearInterval = 1.0f;

			Sheep[8].Name		= "モンスターひつじ";
			Sheep[8].Explanation= "ゆるゆる、ふわふわでガーリーなひつじです。中に小さいオジサンが入ってます。ません。";
			Sheep[8].Star		= 3;
			Sheep[8].SpriteName	= "monster_sheep";
			Sheep[8].SheepAppearInterval = 1.0f;

			Sheep[9].Name		= "はだかひつじ";
			Sheep[9].Explanation= "毛が刈られたひつじです。寝てたらボロ雑巾のようです。";
			Sheep[9].Star		= 3;
			Sheep[9].SpriteName	= "naked_sheep";
			Sheep[9].SheepAppearInterval = 1.0f;

			Sheep[10].Name		= "メカひつじ";
			Sheep[10].Explanation= "ロケットエンジン＆ターボブースト内蔵で宇宙に飛び立てます。アフターバーナーも内蔵しています。燃料タンクが原付並の大きさしかないのがウィークポイント";
			Sheep[10].Star		= 4;
			Sheep[10].SpriteName	= "mecha_sheep";
			Sheep[10].SheepAppearInterval = 1.0f;

			Sheep[11].Name		= "超速ひつじ";
			Sheep[11].Explanation= "地上では最速を誇るひつじです。マッハ0.06で走る事ができます。足が速いので女子にモテます。";
			Sheep[11].Star		= 4;
			Sheep[11].SpriteName	= "speed_sheep";
			Sheep[11].SheepAppearInterval = 1.0f;

			Sheep[12].Name		= "まるひつじ";
			Sheep[12].Explanation= "フラフラしながらも一応生きてます。";
			Sheep[12].Star		= 5;
			Sheep[12].SpriteName	= "sphere_sheep";
			Sheep[12].SheepAppearInterval = 1.0f;

			Sheep[13].Name		= "少し背の高いひつじ";
			Sheep[13].Explanation= "突然変異で脚が長くなりました。たまにへんな方向に脚が曲がります。";
			Sheep[13].Star		= 5;
			Sheep[13].SpriteName	= "tall_sheep";
			Sheep[13].SheepAppearInterval = 1.0f;

			Sheep[14].Name		= "トランスペアレントひつじ";
			Sheep[14].Explanation= "光学迷彩を搭載しています。攻撃力と防御力のステータスを全部光学系に振りました。";
			Sheep[14].Star		= 6;
			Sheep[14].SpriteName	= "body";
			Sheep[14].SheepAppearInterval = 1.0f;

			Sheep[15].Name		= "超SSRひつじ";
			Sheep[15].Explanation= "超スーパースペシャルミラクルレアひつじです。これをゲットしたらいい事があるかも？";
			Sheep[15].Star		= 7;
			Sheep[15].SpriteName	= "body";
			Sheep[15].SheepAppearInterval = 1.0f;

			Sheep[16].Name		= "ひつじ雲";
			Sheep[16].Explanation= "雲ひつじ？もはやひつじなのかも分かりません。ダークマターで出来ているという噂も。";
			Sheep[16].Star		= 6;
			Sheep[16].SpriteName	= "cloud_sheep";
			// Only the cloud kind differs in timing: it appears every two seconds instead of every
			// one.
			Sheep[16].SheepAppearInterval = 2.0f;
		}
		
	}
}
