/*
 * Builds a three-layer scrolling backdrop of textured quads. The layers are far, middle and near,
 * one quad per texture. RequestBackGround creates the quads, parents them to this object, then
 * scales and places the object near the camera's far clip plane. After that, LateUpdate keeps its
 * x equal to the camera's x. SetBackGroundPosition scrolls each layer's texture horizontally by
 * the given position divided by that layer's speed, so SetScrollSpeed must supply speeds first.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    public class BackGround : MonoBehaviour
    {

        /// <summary>
        /// Indexed by layer (Far, Middle, Near); larger values scroll slower, and a value of zero
        /// or below leaves that layer's offset untouched.
        /// </summary>
        [SerializeField] private float[] scrollSpd;
        [SerializeField] private Texture2D[] textureFars;
        [SerializeField] private Texture2D[] textureMiddles;
        [SerializeField] private Texture2D[] textureNears;
        /// <summary>
        /// Outer index is the layer 0 to 2, inner index is the texture's position in that layer's
        /// texture array.
        /// </summary>
        private GameObject[][] bgPanels;
        private Player player;
        private GameObject camObject;

        /// <summary>
        /// These fixed indices select the entries in bgPanels, scrollSpd, names and layerOffset,
        /// and pick the UV setup in CreateBgPanel.
        /// </summary>
        public int Far { get { return 0; } }
        public int Middle { get { return 1; } }
        public int Near { get { return 2; } }

        void Awake()
        {
            // Slot counts come from the serialized texture arrays at Awake; RequestBackGround
            // fills the slots.
            bgPanels = new GameObject[][] {
			new GameObject[textureFars.Length],
			new GameObject[textureMiddles.Length],
			new GameObject[textureNears.Length]
		};
        }

        void LateUpdate()
        {
            // camObject stays null until RequestBackGround runs, so nothing follows the camera
            // before then.
            if (camObject != null)
            {
                // Only x is copied, so the y and z set in RequestBackGround are kept.
                Vector3 bg = transform.transform.position;
                bg.x = camObject.transform.transform.position.x;
                transform.transform.position = bg;
            }
        }

        public void RequestBackGround(Camera cam)
        {
            cam.transform.position = Vector3.zero;
            camObject = cam.gameObject;

            string[] names = new string[] { "Far", "Middle", "Near" };
            // Panel z is layerOffset minus index, e.g. the second far panel sits at 29, so layers
            // stay apart for up to ten panels each.
            int[] layerOffset = new int[] { 30, 20, 10 };

            for (int i = 0; i < textureFars.Length; i++)
            {
                GameObject panel = CreateBgPanel(textureFars[i], names[Far], i, layerOffset[Far], Far);
                bgPanels[Far][i] = panel;
                // Parenting happens before the parent is rescaled, so every panel is scaled along
                // with it.
                panel.transform.parent = transform;
            }

            for (int i = 0; i < textureMiddles.Length; i++)
            {
                GameObject panel = CreateBgPanel(textureMiddles[i], names[Middle], i, layerOffset[Middle], Middle);
                bgPanels[Middle][i] = panel;
                panel.transform.parent = transform;
            }

            for (int i = 0; i < textureNears.Length; i++)
            {
                GameObject panel = CreateBgPanel(textureNears[i], names[Near], i, layerOffset[Near], Near);
                bgPanels[Near][i] = panel;
                panel.transform.parent = transform;
            }

            float scaleX = RaceConstants.MAX_CAMERA_SIZE;
            float scaleY = RaceConstants.MAX_CAMERA_SIZE;

            transform.localScale = new Vector3(scaleX, scaleY, 1);
            // Height is the scale divided by 1.35, and depth is 200 short of the far clip, e.g. a
            // far clip of 1000 gives z 800.
            transform.position = new Vector3(0, transform.localScale.y / 1.35f, cam.farClipPlane - 200);
        }

        public void SetBackGroundPosition(float x)
        {
            for (int i = 0; i < bgPanels.Length; i++)
            {
                foreach (GameObject panel in bgPanels[i])
                {
                    if (scrollSpd[i] > 0)
                    {
                        // Example: x 250 with speed 0.5 gives 250/500 = 0.5; x 500 gives 1.0 % 1 =
                        // 0, a full wrap that the Repeat mode makes seamless.
                        float _x = (x / (1000 * scrollSpd[i])) % 1.0f;
                        panel.renderer.material.mainTextureOffset = new Vector2(_x, panel.renderer.material.mainTextureOffset.y);
                    }
                }
            }
        }

        public static BackGround CreateBackGroundObject()
        {
            GameObject newObj = new GameObject();
            newObj.name = "BackGroundObj";
            return newObj.AddComponent<BackGround>();
        }

        /// <summary>
        /// Returns this so it can be chained onto CreateBackGroundObject.
        /// </summary>
        public BackGround SetScrollSpeed(float spdFar, float spdMeddle, float spdNear)
        {
            this.scrollSpd = new float[] { spdFar, spdMeddle, spdNear, };
            return this;
        }

        private GameObject CreateBgPanel(Texture texture, string name, int index, int layerOffset, int type)
        {
            GameObject panel = GameObject.CreatePrimitive(PrimitiveType.Quad);
            panel.name = name + index;
            panel.transform.position = new Vector3(0, 0, layerOffset - index);
            panel.transform.localScale = new Vector3(2, 1, 1);

            // Each panel gets its own material, so offsets set per panel do not affect the others;
            // the blue color tints the texture.
            panel.renderer.material = new Material(Shader.Find("Unlit/Transparent"));
            panel.renderer.material.mainTexture = texture;
            panel.renderer.material.color = Color.blue;
            // The wrap mode is set on the texture itself, so every user of that texture sees it.
            panel.renderer.material.mainTexture.wrapMode = TextureWrapMode.Repeat;

            // With Repeat, an offset of 1 equals 0, so far and middle panels show the bottom half
            // of the texture (scale 0.5) and near panels the top half.
            if (type == Far)
            {
                panel.renderer.material.SetTextureOffset("_MainTex", new Vector2(1, 1));
                panel.renderer.material.SetTextureScale("_MainTex", new Vector2(1, 0.5f));
            }
            else if (type == Middle)
            {
                panel.renderer.material.SetTextureOffset("_MainTex", new Vector2(1, 1));
                panel.renderer.material.SetTextureScale("_MainTex", new Vector2(1, 0.5f));
            }
            else
            {
                panel.renderer.material.SetTextureOffset("_MainTex", new Vector2(1, 0.5f));
                panel.renderer.material.SetTextureScale("_MainTex", new Vector2(1, 0.5f));
            }
            return panel;
        }
    }
}
