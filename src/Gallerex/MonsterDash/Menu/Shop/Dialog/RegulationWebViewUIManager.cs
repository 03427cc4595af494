/*
 * An empty MonoBehaviour component with no fields or behavior.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Shop.Dialog
{
	public class RegulationWebViewUIManager : MonoBehaviour
	{
	}
}
