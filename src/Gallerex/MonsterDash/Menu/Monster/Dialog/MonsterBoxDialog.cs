/*
 * A dialog that holds the team edit, fusion, evolution, box and sale panels, which SetObjectActive
 * turns on or off together. While the sale panel is active, opening shrinks its confirm background
 * once for each hidden warning, and closing puts back the height saved on open and then notifies
 * NotifyObj.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.Monster.Dialog{
	public class MonsterBoxDialog : CommonDialog {
	
	    [SerializeField]
		private GameObject teamEdit ;
		[SerializeField]
		private GameObject fusion ;
		[SerializeField]
		private GameObject evolution ;
		[SerializeField]
		private GameObject box ;
		[SerializeField]
		private GameObject sale;
		
		private int orgSaleConfirmDialogHeight;
		
		[SerializeField]
		private GameObject notifyObj;
		public GameObject NotifyObj{
		    get{return notifyObj;}
		    set{notifyObj = value;}
		}
		[SerializeField]
		private int saleWarningHeight = 35;
	
		public GameObject TeamEdit {
			get {
				return teamEdit;
			}
		}
	
		public GameObject Fusion {
			get {
				return fusion;
			}
		}
	
		public GameObject Evolution {
			get {
				return evolution;
			}
		}
	
		public GameObject Box {
			get {
				return box;
			}
		}
	
		public GameObject Sale {
			get {
				return sale;
			}
		}
	
		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}
	
		public override void OnOpenDialog()
		{
		    if(sale.activeSelf){
		    var saleConfirm = sale.GetComponent<MonsterSaleConfirm>();
		    var bgObj = saleConfirm.Background;
		    // The height is saved before shrinking so CompleteCloseHandler can undo it. For
		    // example, a height of 300 with two inactive warnings and the default 35 becomes 230.
		    orgSaleConfirmDialogHeight = saleConfirm.Background.height;
		    foreach(var i in saleConfirm.WarningObjList){
				if(false == i.activeSelf){
				    bgObj.height = bgObj.height - saleWarningHeight;
			    }
		    }
		    }
		    base.OnOpenDialog();
		}
	    public void CompleteOpenHandler()
		{
		    var menuUIInfo = MenuUIInfo.getInstance();
			// Turns menu button taps back on through the shared MenuUIInfo instance.
			menuUIInfo.IsButtonTapEnabled = true;
		}
		
	    public void CompleteCloseHandler()
		{
		    if(sale.activeSelf){
		    var saleConfirm = sale.GetComponent<MonsterSaleConfirm>();
		    saleConfirm.Background.height = orgSaleConfirmDialogHeight;
		    }
		    // With no NotifyObj set, closing only restores the height.
		    if(this.NotifyObj!=null){
		        this.NotifyObj.SendMessage("OnClosedMonsterBoxDialog");
		    }
		}

		/// <summary>
		/// All five panels always share the same active state after this call.
		/// </summary>
		public void SetObjectActive(bool b)
		{	
			teamEdit.SetActive(b);
			fusion.SetActive(b);
			evolution.SetActive(b);
			box.SetActive(b);
			sale.SetActive(b);
		}
	}
}
