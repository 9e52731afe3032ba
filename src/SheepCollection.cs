/*
 * A sheep kind's place in the encyclopedia: every kind starts LOCKED.
 */

public enum SheepCollection
{
	LOCKED,		// まだ出現していない
	SEEN,		// 出現したがゲットしていない
	COLLECTED,	// ゲット済み
}
