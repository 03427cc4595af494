/*
 * Collects static helpers for the race: RGB to hue-saturation-value conversion and back, weighted
 * and probability rolls on UnityEngine.Random, truncation to a number of decimals, and MD5-based
 * request tokens. The public token methods fix a type string and hand off to one of two private
 * builders. Each builder joins the type with zero-padded values and hashes the result through
 * calcMd5.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;


namespace Gallerex.MonsterDash.Race {
	public class Util {		
		public Util(){
		
		}
		/// <summary>
		/// Returns [h, s, v], each from 0 to 1, with hue as a fraction of a full turn: pure red (1,
		/// 0, 0) gives [0, 1, 1], and pure blue gives h = 4 / 6, about 0.667.
		/// </summary>
		public static float[] RGBtoHSV(Color c) {
			float h = 0, s = 0, v, max, min, d;
			max = Mathf.Max(c.r, c.g, c.b);
			min = Mathf.Min(c.r, c.g, c.b);
			
			v = max;
			d = max - min;
			
			if (max > 0) {
				s = d / max;
			}
			if (c.r >= max) {
				h = (c.g - c.b) / d;
			} else {
				if( c.g >= max) {
					h = 2.0f + ( c.b - c.r) / d;
				} else {
					h = 4.0f + (c.r - c.g) / d;
				}
			}
			h /= 6f;
			
			// Negative hues from the red sector wrap to the top of the range, so -1/6 becomes 5/6.
			if( h < 0) {
				h++;
			}
			
			return new float[]{h,s,v};
		}
		
		/// <summary>
		/// The hue is wrapped into [0, 1) and split into a sector (h * 6) and a position c within
		/// it; h 0.5, s 1, v 1 lands in sector 3 with c 0 and gives cyan (0, 1, 1).
		/// </summary>
		public static Color HSVtoRGB(float h, float s, float v) {
			if (s <= 0) {
				return new Color(v, v, v);
			}
			h -= Mathf.FloorToInt(h);
			float c = h * 6f - Mathf.FloorToInt(h * 6f);
			float x = v * (1f - s);
			float y = v * (1f - s * c);
			float z = v * (1f - s * (1f - c));
			switch ((int)(h * 6f)) {
			case 0: return new Color(v, z, x);
			case 1: return new Color(y, v, x);
			case 2: return new Color(x, v, z);
			case 3: return new Color(x, y, v);
			case 4: return new Color(z, x, v);
			default: return new Color(v, x, y);
			}
			
		}
		
		/// <summary>
		/// Draws a value between numerator and denominator and returns the first index whose
		/// running total of rates reaches it. Rates [10, 30, 60] with a draw of 35 give totals 10
		/// then 40, so index 1; if no total reaches the draw, 0 is returned.
		/// </summary>
		public static int CalcRate(float[] rates, float numerator, float denominator) {
			int ret = 0;
			float rnd = UnityEngine.Random.Range(numerator, denominator);
			float addRate = 0;
			for (int i = 0; i < rates.Length; i++) {
				float r = rates[i];
				addRate += r;
				if (addRate >= rnd) {
					ret = i;
					break;
				}
			}
			return ret;
		}
		
		public static bool JudgeRate(float numerator, float denominator) {
			// True when the draw falls below numerator, so about numerator / denominator of the
			// time, such as 30 in 100.
			float rnd = UnityEngine.Random.Range(0, denominator);
			return numerator > rnd;
		}

		public static bool JudgeRate(int numerator, int denominator) {
			// The integer Range excludes denominator, so numerator 30 with denominator 100 is true
			// for exactly 30 of the 100 possible draws.
			int rnd = UnityEngine.Random.Range(0, denominator);
			return numerator > rnd;
		}

		//小数以下指定切捨て
		public static float ToRoundDown(float val, int digits) {
			float ten = Mathf.Pow(10f, digits);
			float retVal = 0f;

			if (val > 0f) {
				retVal = Mathf.Floor(val*ten)/ten;
			} else {
				retVal = Mathf.Ceil(val*ten)/ten;
			}

			return retVal;
		}


		/// <summary>
		/// 団対戦の開始を送信するBondApiMultiのトークン作成
		/// </summary>
		/// <param name="playerId">player id</param>
		/// <param name="raceSeriesId">race series id</param>
		/// <returns>the token</returns>
		public static string CreateRaceSeriesStartApiMultiToken(int playerId, int raceSeriesId)
		{
			return CreateMultiToken("RACE_SERIES_START", playerId, raceSeriesId);
		}
		
		/// <summary>
		/// 指示の送信するBondApiMultiのトークン作成
		/// </summary>
		/// <param name="playerId">player id</param>
		/// <param name="raceSeriesId">race series id</param>
		/// <returns>the token</returns>
		public static string CreateRaceStartApiMultiToken(int playerId, int raceSeriesId)
		{
			return CreateMultiToken("RACE_START", playerId, raceSeriesId);
		}
		
		/// <summary>
		/// 結果の送信するBondApiMultiのトークン作成
		/// </summary>
		/// <param name="playerId">player id</param>
		/// <param name="raceSeriesId">race series id</param>
		/// <returns>the token</returns>
		public static string CreateRaceEndApiMultiToken(int playerId, int raceSeriesId)
		{
			return CreateMultiToken("RACE_END", playerId, raceSeriesId);
		}
		
		/// <summary>
		/// 団対戦の終了を送信するBondApiMultiのトークン作成
		/// </summary>
		/// <param name="playerId">player id</param>
		/// <param name="raceSeriesId">race series id</param>
		/// <returns>the token</returns>
		public static string CreateRaceSeriesEndApiMultiToken(int playerId, int raceSeriesId)
		{
			return CreateMultiToken("RACE_SERIES_END", playerId, raceSeriesId);
		}
		
		/// <summary>
		/// MULTI用のトークンの作成
		/// </summary>
		/// <param name="tokenType">token type</param>
		/// <param name="playerId">player id</param>
		/// <param name="raceSeriesId">race series id</param>
		/// <returns>the token</returns>
		private static string CreateMultiToken(
			string tokenType, 
			int playerId,
			int raceSeriesId)
		{
			string tokenStr = null;
			StringBuilder tokenStrBase = new StringBuilder();
			
			tokenStrBase.Append(tokenType);
			// Each id is padded to ten digits, so player 42 becomes 0000000042.
			string playerIdStr = string.Format("{0:D10}", playerId);
			tokenStrBase.Append(playerIdStr);
			string bondSeriesIdStr = string.Format("{0:D10}", raceSeriesId);
			tokenStrBase.Append(bondSeriesIdStr);
			
			tokenStr = calcMd5(tokenStrBase.ToString(), Encoding.UTF8);
			return tokenStr;
		}
		
		/// <summary>
		/// DataTakeOverApiのトークン作成
		/// </summary>
		/// <param name="playerId">player id</param>
		/// <returns>the token</returns>
		public static string CreateDataTakeOverApiToken(int playerId)
		{
			return CreateGeneralApiToken("DATA_TAKE_OVER", playerId);
		}
		
		/// <summary>
		/// 汎用APIのトークン作成
		/// </summary>
		/// <param name="tokenType">token type</param>
		/// <param name="playerId">player id</param>
		/// <returns>the token</returns>
		private static string CreateGeneralApiToken(string tokenType, int playerId)
		{
			string tokenStr = null;
			StringBuilder tokenStrBase = new StringBuilder();
			
			tokenStrBase.Append(tokenType);
			string playerIdStr = string.Format("{0:D10}", playerId);
			tokenStrBase.Append(playerIdStr);
			// The local clock, to the second, is mixed in, so calls in different seconds give
			// different tokens.
			string keyminStr = DateTime.Now.ToString("yyyyMMddHHmmss");
			tokenStrBase.Append(keyminStr);
			
			tokenStr = calcMd5(tokenStrBase.ToString(), Encoding.UTF8);
			return tokenStr;
		}

		// 中古端末だとSharpZipLibが動かないので自前で提供する（ブッチャケSharpZipLibのmd5使う意味無い）
		private static string calcMd5(string str, Encoding enc)
		{
			// Creates a new MD5 instance on each call; each digest byte becomes two lowercase hex
			// digits, giving a 32-character string.
			MD5 md5_csp = System.Security.Cryptography.MD5.Create();
			
			byte[] source = enc.GetBytes(str);
			byte[] digest = md5_csp.ComputeHash(source);
			
			StringBuilder result = new StringBuilder();
			foreach (byte item in digest) {
				result.Append(item.ToString ("x2"));
			}
			
			return result.ToString ();
		}
	}
}
