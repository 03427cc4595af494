/*
 * Loads audio clips from Resources into two keyed tables, one for BGM and one for sound effects
 * and voices, and plays them by key. BGM runs on one looping AudioSource that is created on first
 * use. Its volume is the product of the user setting, the per-screen play volume and a fade factor
 * that Update moves each frame. Each sound effect takes the first idle AudioSource in a channel
 * list, or adds a new one. Update then stops non-looping effects once their clip length has passed
 * and runs their finish callback. A key must be loaded before PlayBgm or PlaySe can play it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gallerex.MonsterDash.Manager
{
	/// <summary>
	/// BGM・SE(ボイスを含む)を名前で読み込み、再生する
	/// </summary>
	public class SoundManager : Singleton<SoundManager>
	{
		/// <summary>
		/// 読み込んだ音
		/// </summary>
		private class SoundData
		{
			public AudioClip clip;
			/// <summary>
			/// When true, the entry survives RemoveNotAlwaysBgmClip and RemoveNotAlwaysSeClip;
			/// RemoveAllBgmClip still removes it.
			/// </summary>
			public bool isAlways;
		}

		/// <summary>
		/// SEの再生チャンネル
		/// </summary>
		private class SeChannel
		{
			public AudioSource source;
			public string key;
			public float volume;
			/// <summary>
			/// Time.time at which a non-looping effect counts as finished, set to start time plus
			/// clip length; a 2.5 s clip started at 10 ends at 12.5.
			/// </summary>
			public float endTime;
			public System.Action onFinish;
		}

		//----- Fields
		private readonly Dictionary<string, SoundData> bgmDataDictionary = new Dictionary<string, SoundData>();
		private readonly Dictionary<string, SoundData> seDataDictionary = new Dictionary<string, SoundData>();
		/// <summary>
		/// Channels are added but never removed, so the list grows to the largest number of
		/// overlapping effects and an index keeps pointing at the same AudioSource.
		/// </summary>
		private readonly List<SeChannel> seChannelList = new List<SeChannel>();

		private AudioSource bgmSource;
		private string bgmKey;
		private float bgmVolume = 1f;
		private float seVolume = 1f;
		private float bgmPlayVolume = 1f;
		/// <summary>
		/// Fade factor in 0..1; bgmFadeSpeed is its change per second, positive while fading in,
		/// negative while fading out and 0 when idle.
		/// </summary>
		private float bgmFadeVolume = 1f;
		private float bgmFadeSpeed;

		//----- Properties
		private AudioSource BgmSource {
			get {
				if (bgmSource == null) {
					bgmSource = gameObject.AddComponent<AudioSource>();
					bgmSource.playOnAwake = false;
					bgmSource.loop = true;
				}
				return bgmSource;
			}
		}

		//----- Methods
		private void Update()
		{
			if (bgmFadeSpeed != 0f) {
				// With fadeTime 2 the speed is 0.5, so one second of frames takes the factor from
				// 0 to 0.5; Clamp01 stops it from overshooting either end.
				bgmFadeVolume = Mathf.Clamp01(bgmFadeVolume + bgmFadeSpeed * Time.deltaTime);
				if (bgmFadeVolume <= 0f) {
					bgmFadeSpeed = 0f;
					BgmSource.Stop();
				} else if (bgmFadeVolume >= 1f) {
					bgmFadeSpeed = 0f;
				}
				ApplyBgmVolume();
			}

			// ループしないSEはクリップの長さで終わる
			foreach (SeChannel channel in seChannelList) {
				// A playing effect ends once its clip length has elapsed. An idle one is handled
				// only while a callback is pending, so an effect with a null clip, which never
				// plays, still fires onFinish once. Looping effects are only ended by StopSe.
				if (!channel.source.loop && (channel.source.isPlaying ? Time.time >= channel.endTime : channel.onFinish != null)) {
					channel.source.Stop();
					if (channel.onFinish != null) {
						// The callback is cleared before it runs, so it fires once; if the
						// callback calls PlaySe and gets this same idle channel back, the new
						// onFinish is not wiped.
						System.Action onFinish = channel.onFinish;
						channel.onFinish = null;
						onFinish();
					}
				}
			}
		}

		/// <summary>
		/// BGMを読み込む。isAlwaysのものはRemoveNotAlwaysBgmClipで消えない
		/// </summary>
		public void LoadBgmData(string key, bool isAlways, string fileName)
		{
			LoadData(bgmDataDictionary, key, isAlways, fileName);
		}

		/// <summary>
		/// SE・ボイスを読み込む。isAlwaysのものはRemoveNotAlwaysSeClipで消えない
		/// </summary>
		public void LoadSeData(string key, bool isAlways, string fileName)
		{
			LoadData(seDataDictionary, key, isAlways, fileName);
		}

		private void LoadData(Dictionary<string, SoundData> dictionary, string key, bool isAlways, string fileName)
		{
			SoundData data;
			// A key that is already loaded keeps its first clip even if fileName differs. isAlways
			// can only be raised: false then true ends true, and true then false stays true.
			if (dictionary.TryGetValue(key, out data)) {
				data.isAlways |= isAlways;
				return;
			}
			data = new SoundData();
			// A null fileName uses the key as the Resources path; a path that loads nothing still
			// stores an entry with a null clip.
			data.clip = Resources.Load<AudioClip>(fileName ?? key);
			data.isAlways = isAlways;
			dictionary[key] = data;
		}

		/// <summary>
		/// BGMを再生する。同じBGMを再生中なら音量だけ変える
		/// </summary>
		/// <param name="fadeTime">フェードイン時間(秒)</param>
		/// <param name="playVolume">再生音量</param>
		public void PlayBgm(string key, float fadeTime = 0f, float playVolume = 1f)
		{
			SoundData data;
			if (!bgmDataDictionary.TryGetValue(key, out data)) {
				return;
			}
			bgmPlayVolume = playVolume;
			// Same key, still playing and not fading out: only the volume is reapplied and any
			// fade-in carries on. A same key that is fading out falls through and is started again
			// with a new fade.
			if (key == bgmKey && BgmSource.isPlaying && bgmFadeSpeed >= 0f) {
				ApplyBgmVolume();
				return;
			}
			bgmKey = key;
			BgmSource.clip = data.clip;
			if (fadeTime > 0f) {
				bgmFadeVolume = 0f;
				bgmFadeSpeed = 1f / fadeTime;
			} else {
				bgmFadeVolume = 1f;
				bgmFadeSpeed = 0f;
			}
			ApplyBgmVolume();
			BgmSource.Play();
		}

		/// <summary>
		/// BGMを止める
		/// </summary>
		/// <param name="fadeTime">フェードアウト時間(秒)</param>
		public void StopBgm(float fadeTime)
		{
			// Speed is scaled by the current factor so the fade lasts fadeTime: from 0.6 with
			// fadeTime 2 the speed is -0.3, and zero is reached after 2 s, when Update stops the
			// source.
			if (fadeTime > 0f && BgmSource.isPlaying && bgmFadeVolume > 0f) {
				bgmFadeSpeed = -bgmFadeVolume / fadeTime;
				return;
			}
			bgmFadeVolume = 0f;
			bgmFadeSpeed = 0f;
			BgmSource.Stop();
			ApplyBgmVolume();
		}

		/// <summary>
		/// 今のBGMの音量(再生音量とフェード)。止まっていれば0
		/// </summary>
		public float GetNowBgmVolume()
		{
			return BgmSource.isPlaying ? bgmPlayVolume * bgmFadeVolume : 0f;
		}

		/// <summary>
		/// BGMの再生音量(画面ごとの音量)
		/// </summary>
		public void SetBgmPlayVolume(float volume)
		{
			bgmPlayVolume = volume;
			ApplyBgmVolume();
		}

		/// <summary>
		/// BGMの設定音量。0で消音
		/// </summary>
		public void SetBgmVolume(float volume)
		{
			bgmVolume = volume;
			ApplyBgmVolume();
		}

		/// <summary>
		/// SEの設定音量。0で消音
		/// </summary>
		public void SetSeVolume(float volume)
		{
			seVolume = volume;
			foreach (SeChannel channel in seChannelList) {
				ApplySeVolume(channel);
			}
		}

		private void ApplyBgmVolume()
		{
			BgmSource.volume = bgmVolume * bgmPlayVolume * bgmFadeVolume;
			// Mute follows only the user setting; a play volume or fade of 0 leaves the source
			// unmuted at volume 0.
			BgmSource.mute = bgmVolume <= 0f;
		}

		private void ApplySeVolume(SeChannel channel)
		{
			channel.source.volume = seVolume * channel.volume;
			channel.source.mute = seVolume <= 0f;
		}

		/// <summary>
		/// SE・ボイスを再生する
		/// </summary>
		/// <returns>StopSeに渡す番号。読み込んでいない音なら-1</returns>
		/// <param name="onFinish">ループしないSEが終わったときに呼ぶ</param>
		public int PlaySe(string key, bool loop = false, float volume = 1f, System.Action onFinish = null)
		{
			SoundData data;
			if (!seDataDictionary.TryGetValue(key, out data)) {
				return -1;
			}
			// Reuses the first channel that is not playing. Once its sound ends, a later PlaySe
			// can get the same index, and StopSe on the old number then stops the newer sound.
			int index = seChannelList.FindIndex(item => !item.source.isPlaying);
			if (index < 0) {
				SeChannel newChannel = new SeChannel();
				newChannel.source = gameObject.AddComponent<AudioSource>();
				newChannel.source.playOnAwake = false;
				seChannelList.Add(newChannel);
				index = seChannelList.Count - 1;
			}
			SeChannel channel = seChannelList[index];
			channel.key = key;
			channel.volume = volume;
			channel.onFinish = onFinish;
			// A null clip gives endTime equal to now, so Update treats the effect as finished on
			// its next pass.
			channel.endTime = Time.time + (data.clip != null ? data.clip.length : 0f);
			channel.source.clip = data.clip;
			channel.source.loop = loop;
			ApplySeVolume(channel);
			channel.source.Play();
			return index;
		}

		/// <summary>
		/// PlaySeの番号のSEを止める
		/// </summary>
		public void StopSe(int index)
		{
			if (0 <= index && index < seChannelList.Count) {
				seChannelList[index].onFinish = null;
				seChannelList[index].source.Stop();
			}
		}

		/// <summary>
		/// SEを再生中か
		/// </summary>
		public bool CheckPlayingSe(string key)
		{
			return seChannelList.Exists(channel => channel.key == key && channel.source.isPlaying);
		}

		/// <summary>
		/// isAlwaysでないSEを消す
		/// </summary>
		public void RemoveNotAlwaysSeClip()
		{
			RemoveData(seDataDictionary, false);
		}

		/// <summary>
		/// isAlwaysでないBGMを消す
		/// </summary>
		public void RemoveNotAlwaysBgmClip()
		{
			RemoveData(bgmDataDictionary, false);
		}

		/// <summary>
		/// すべてのBGMを消す
		/// </summary>
		public void RemoveAllBgmClip()
		{
			RemoveData(bgmDataDictionary, true);
		}

		private void RemoveData(Dictionary<string, SoundData> dictionary, bool isAll)
		{
			// Keys are collected first because removing from a Dictionary while enumerating it
			// throws. Nothing here touches the sources, so a BGM already playing keeps its clip.
			List<string> keyList = new List<string>();
			foreach (KeyValuePair<string, SoundData> pair in dictionary) {
				if (isAll || !pair.Value.isAlways) {
					keyList.Add(pair.Key);
				}
			}
			foreach (string key in keyList) {
				dictionary.Remove(key);
			}
		}
	}
}
