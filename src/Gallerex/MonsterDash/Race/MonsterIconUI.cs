/*
 * Shows a monster's icon texture inside its attribute frame, loading the texture through
 * ResourceManager. Initialize builds both names from the master data and either takes an already
 * loaded texture at once or requests a load. Update then polls that load each frame and assigns
 * the texture when its state reaches END.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Race
{
    public class MonsterIconUI : MonoBehaviour {
        private const string ATTRIBUTE_FRAME_SPRITE_NAME = "Ficon_frame";
        [SerializeField] private UITexture monsterTexture;
        [SerializeField] private UISprite attributeFrameSprite;
        [SerializeField] private UISprite backgroundSprite;
        private bool isLoad;
        private string monsterTextureName = string.Empty;
        private ResourceManager resMng;

        private void Awake()
        {
            resMng = Singleton<ResourceManager>.Instance;
        }

        private void Update()
        {
            // アイコン画像
            if( isLoad && resMng.GetLoadState( monsterTextureName ) == ResourceManager.LoadState.END )
            {
                monsterTexture.mainTexture = resMng.GetTexture( monsterTextureName );
                isLoad = false;
            }
        }

        public void Initialize( MonsterMasterPacket master )
        {
            if( master == null )
            {
                return;
            }

            // アイコンと属性のスプライト名
            int iconId                      = master.iconId;
            AttributeTypeCode attribute     = master.attributeTypeCode;
            int attributeId                 = (int)attribute;
            string attributeSpriteName      = ATTRIBUTE_FRAME_SPRITE_NAME + attributeId.ToString( "00" );
            // For example, iconId 123 gives "mi00123", and attribute code 4 gives "Ficon_frame04".
            monsterTextureName              = "mi" + iconId.ToString( "00000" );

            // アイコン生成
            if( resMng.GetLoadState( monsterTextureName ) == ResourceManager.LoadState.END )
            {
                // 読み込み済みなので直接取得
                resMng.ReleaseAssetBundle( monsterTextureName );
                // The texture is already loaded, so its asset bundle is released and the texture
                // is used at once.
                monsterTexture.mainTexture = resMng.GetTexture( monsterTextureName );
                monsterTexture.color = Color.white ;
                isLoad = false;
                
            }
            else
            {
                // ローディング中
                resMng.LoadTexture( string.Empty, monsterTextureName, "Icon", 0 );
                // The old texture is cleared while loading. Only the latest name is polled, so
                // calling Initialize again before END makes the earlier load never be assigned.
                monsterTexture.mainTexture = null;
                isLoad = true;
            }

            attributeFrameSprite.spriteName = attributeSpriteName;
            SetActive( true );
        }

        public void SetActive( bool active )
        {
            // Toggles only the monster texture object; the attribute frame and background stay
            // visible.
            if( active == true ){
                monsterTexture.gameObject.SetActive(true);
            }else{
                monsterTexture.gameObject.SetActive(false);
            }
        }
    }
}
