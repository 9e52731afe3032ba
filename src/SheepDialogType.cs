/*
 * Which dialog the encyclopedia panel shows: none at start.
 */

public enum SheepDialogType
{
	CLOSED,		// ダイアログなし
	NEW_GET,	// 新規ゲットダイアログ
	CHECK,		// 図鑑の確認ダイアログ
}
