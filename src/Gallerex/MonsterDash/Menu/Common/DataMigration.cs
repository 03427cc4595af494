using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// データ引き継ぎ情報
	/// </summary>
	public class DataMigration : MonoBehaviour
	{
		[SerializeField] UILabel title;
		[SerializeField] UILabel detail;

		// Use this for initialization
		void Start () {}
		
		// Update is called once per frame
		void Update () {}
		
		/// <summary>
		/// データ引き継ぎ情報の初期化
		/// </summary>
		/// <param name="title">表示文字</param>
		/// <param name="detail">値</param>
		public void Initialize(string title, string detail)
		{
			this.title.text = title;
			this.detail.text = detail;
		}
		
		/// <summary>
		/// データ引き継ぎ情報の値
		/// </summary>
		/// <value>値</value>
		public string Value {
			// Value reads and writes the detail label text directly; the title label is never part
			// of it.
			get { return detail.text; }
			set { detail.text = value; }
		}
	}
	
}
