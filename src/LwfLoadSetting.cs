/*
 * Loads an LWF animation from an asset bundle and runs its label-driven playback. Awake starts the
 * Load coroutine, which waits for the byte file, hands the bytes and textures to the LWF loader,
 * and registers handlers for events the movie fires. Until loading ends Update does nothing;
 * afterwards it runs the base update unless the race is paused and keeps every child renderer just
 * in front of or behind a UIWidget's draw call. FinishLwf and FinishLwfSkip end looping so LWF_END
 * can hide the movie and destroy destroyRoot.
 */
using UnityEngine;
using System.Collections;
using Gallerex.MonsterDash.Race;
using Gallerex.MonsterDash.Manager;

public class LwfLoadSetting : LWFObject
{
	public enum RenderType
	{
		FRONT,
		BACK,
	}
	[SerializeField] private UIWidget depthTarget;
	[SerializeField] private RenderType depthType;
	[SerializeField] protected string bytefilePath;
	[SerializeField] protected string textureDirPath;
	public int width;
	public bool requestNextLabel = false;
	public GameObject destroyRoot = null;
	public bool forceLoop = false;

#region コールバックメソッド

	private Renderer[] _renderers;
	
	public UIWidget DepthTarget
	{
		get { return depthTarget; }
		set { depthTarget = value; }
	}

	private RaceManager raceManager
	{
		get { return RaceManager.Instance; }
	}
	
	private void Awake ()
	{
		// Passes the serialized bundle name; Load stores its argument back into the same field.
		StartCoroutine ( Load ( assetbundleName ) );
		animFunc = gameObject.GetComponent<LwfAnimFunction>();
	}

	private void Start ()
	{

	}

	public override void Update ()
	{
		if (!isLoad)
		{
			return;
		}

		if (raceManager != null && raceManager.Paused)
		{
			return;
		}

		base.Update ();

		// Renderers are collected again every frame, so renderers added later are also covered.
		_renderers = GetComponentsInChildren<Renderer>();

		if (depthTarget == null || depthTarget.drawCall == null)
		{
			return;
		}

		int calcDepth = depthTarget.drawCall.renderQueue;
		// E.g. a draw call at queue 3000 gives 3001 for FRONT and 2999 for BACK.
		calcDepth += depthType == RenderType.FRONT ? 1 : -1;

		if(_renderers.Length > 0) {
			foreach(Renderer render in _renderers) {
				if(render.material.renderQueue != calcDepth) 
					render.material.renderQueue = calcDepth;
			}
		}
	}
#endregion

	public IEnumerator Load( string assetbundleName = null )
	{
		isLoad = false;
		this.assetbundleName = assetbundleName;
		UseCombinedMeshRenderer ();
		
		ResourceManager resourceManager = Singleton<ResourceManager>.Instance;
		string bytefileName = this.bytefilePath + ".bytes";
		resourceManager.LoadAssetBundleData ( "data/" , assetbundleName );
		resourceManager.LoadData(string.Empty, bytefileName, assetbundleName, typeof(TextAsset),0);	
				// Waits for either END or ERROR, so a failed load still continues, with
				// bytefileObj possibly null.
				while ( resourceManager.GetLoadState ( bytefileName ) != ResourceManager.LoadState.END &&
                        resourceManager.GetLoadState ( bytefileName ) != ResourceManager.LoadState.ERROR ) {        
                    yield return null;
                }
		UnityEngine.Object bytefileObj = resourceManager.GetObject(bytefileName);
		
		Load( 
			this.bytefilePath , 
			this.textureDirPath , 
			string.Empty , 
			0.0f , 
			1.0f , 
			0 , 
			null , null , 
			true ,
			false,
			null ,
		null , null ,
			( string name  ) => {
				   // ここでバイナリを返す 

				if(bytefileObj != null)
				{
					return ((TextAsset)bytefileObj).bytes;
				}
				// 元のコードだと存在チェックしない，返ってくるのがnullの可能性は十分にあるのでnull返そう
				return null;
			} , 
			( string name ) => {
				// ここで Texture2Dを返す
                Singleton<ResourceManager>.Instance.LoadData(string.Empty, name + ".png", assetbundleName, typeof(Texture2D),0);				
				UnityEngine.Object obj = Singleton<ResourceManager>.Instance.GetObject(name+".png");
				if(obj != null)
				{
	                    Texture2D texture = (Texture2D)obj;
    	                return texture;
				}
				
                return null;
			} , 
			null 
		);

		this.FitForWidth(width);

		// Caches the movie and the frames of the start, loop and end labels; FinishLwfSkip relies
		// on the end frame.
		this.SetEventHandler ( "LWF_START" , ( movie , button ) => {
			this.movie = movie;			
			this.sframe = lwf.SearchFrame( movie , "'start" );
			this.dframe = lwf.SearchFrame( movie , "'loop" );
			this.fframe = lwf.SearchFrame( movie , "'end" );
		} );
		
		this.SetEventHandler ( "LWF_END" , ( movie , button ) => {
			if (!forceLoop)
			{
				if (this.animFunc != null && this.animFunc.EndFunc != null)
				{
					this.animFunc.EndFunc();
				}
				movie.SetVisible(false);
				movie.Stop();
				Destroy(destroyRoot);
			}
			else
			{
				movie.GotoFrame(0);
				movie.Play();
			}
		} );

		this.SetEventHandler ( "NEXT_LABEL" , ( movie , button ) => {
			// Marks the frame after this label as the point LOOP jumps back to.
			this.clipStartFrame = movie.currentFrame + 1;
		} );

		this.SetEventHandler ( "LOOP" , ( movie , button ) => {
			// Once requestNextLabel is set, each LOOP moves the restart point past itself, so
			// playback continues into the next section instead of repeating.
			if ( this.requestNextLabel ) {
				this.clipStartFrame = movie.currentFrame + 1;
			}
			movie.GotoAndPlay ( this.clipStartFrame );
		} );

		this.SetEventHandler ( "STOP" , ( movie , button ) => {
			movie.Stop ();
		} );
		
		this.SetEventHandler ( "LWF_FUNCTION" , ( movie , button ) => {			
			if (this.animFunc != null && this.animFunc.EventFunc != null)
			{
				this.animFunc.EventFunc();
			}
		} );
		
		this.SetEventHandler ( "LWF_EVENT1" , ( movie , button ) => {
			if (this.animFunc != null && this.animFunc.Event1Func != null)
			{
				this.animFunc.Event1Func();
			}
		} );

		this.SetEventHandler ( "LWF_EVENT2" , ( movie , button ) => {
			if (this.animFunc != null && this.animFunc.Event2Func != null)
			{
				this.animFunc.Event2Func();
			}
		} );

		isLoad = true;
	}

	protected int currentFrame = 0;
	protected int clipStartFrame = 0;
	protected LwfAnimFunction animFunc;
	
	protected LWF.Movie movie;
	
	protected int sframe ;
	protected int dframe ;
	protected int fframe ;

	private bool isLoad;

	[SerializeField]
	private string assetbundleName;

	public void FinishLwf() {
		//クリアを優先
		this.requestNextLabel = true;
		// Clearing forceLoop lets the next LWF_END end the movie.
		this.forceLoop = false;
	}
	
	public void FinishLwfSkip()
	{
		this.requestNextLabel = true;
		this.forceLoop = false;
		// Jumps straight to the frame after the end label cached by LWF_START; before that event
		// fframe is still 0, so this gives frame 1.
		this.clipStartFrame = fframe + 1;
		if(movie != null)
		{
			this.movie.GotoAndPlay(this.clipStartFrame);
		}
	}
}
