/*
 * Collects a checkpoint: PickUp sets the box's requestNextLabel flag and deactivates the effect's
 * GameObject.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    public class CheckPointBox : MonoBehaviour
    {
        [SerializeField]
        private LwfLoadSetting box;
        [SerializeField]
        private LwfLoadSetting effect;

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void PickUp()
        {
            box.requestNextLabel = true;
            this.effect.gameObject.SetActive(false);
        }
    }
}
