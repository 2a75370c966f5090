// 音素材のタイプ（AudioManager の登録・停止で使う）
public enum enumSoundType
{
	NoType,		// 未設定
	BGM,		// BGM
	SE,			// 効果音
}
