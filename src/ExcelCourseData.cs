/*
 * ScriptableObject data for one course: a list of Course.MapOrder entries and the checkpoint X
 * positions, plus a static FILE_NAME string constant.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Race;

/// <summary>
/// コースマスタに関連するデータを管理する。
/// 経路と障害物の配置と、背景のUV。関連 
/// </summary>
public class ExcelCourseData : ScriptableObject
{
	public static readonly string FILE_NAME = "ExcelCourseData";

	public List<Course.MapOrder> list = new List<Course.MapOrder>();
	
	/// <summary>
	/// チェックポイントのX座標リスト
	/// </summary>
	public List<float> listCheckPointPos = new List<float>();
}
