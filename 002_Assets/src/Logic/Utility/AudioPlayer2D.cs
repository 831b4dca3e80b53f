/// <summary>
/// 2Dの音を再生するプレイヤーです。
/// </summary>
public interface AudioPlayer2D {

	bool IsReady();

	void PlayBGM(string soundName);

	void StopBGM();

	void MuteBGM();

	void UnMuteBGM();

	void SetBGMVolume(float volume);

	void PauseBGM();

	void UnPauseBGM();

	void PlaySE(string soundName);

	void MuteSE();

	void UnMuteSE();

	void SetSEVolume(float volume);

	void Reset();
}
