/*
 * Unity component that receives purchase results under a fixed name, survives scene loads and
 * holds a static callback slot for each API result. The three private handlers pass a purchase
 * result to the matching static Action when one is assigned. The delegate pairs below give each
 * request type a success slot and an error slot, and the error slot takes a long error code. All
 * slots are static, so every instance shares one assignment until it is replaced.
 */
using Gallerex.GALLANO;
using System;
using UnityEngine;

namespace Gallerex.GALLANO {
    public class GallerexEventManager
        : MonoBehaviour 
    {
        // 消費型アイテム購入時に使用するイベント
        public static Action<string> purchaseSuccessEvent;
        public static Action<long> purchaseErrorEvent;
        public static Action<long> purchaseCancelEvent;

        /// <summary>
        /// Renames the GameObject to the type's full name, Gallerex.GALLANO.GallerexEventManager,
        /// so its name does not depend on how it was created. It also marks the object to survive
        /// scene loads, which DontDestroyOnLoad only does for a root object.
        /// </summary>
        private void Awake()
        {
            this.gameObject.name = this.GetType().ToString();
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// With no subscriber the result is dropped instead of throwing on a null delegate; the
        /// same check guards the error and cancel handlers.
        /// </summary>
        private void onPurchaseSuccess(string str)
        {
            if(purchaseSuccessEvent != null){
                purchaseSuccessEvent(str);
            }
        }

        private void onPurchaseError(long error)
        {
            if(purchaseErrorEvent != null){
                purchaseErrorEvent(error);
            }
        }
        private void onPurchaseCancel(long error)
        {
            if(purchaseCancelEvent != null){
                purchaseCancelEvent(error);
            }
        }


        /// <summary>
        /// Each slot starts as null and holds one delegate chain; assigning with = replaces earlier
        /// subscribers, while += adds to them.
        /// </summary>
        public delegate void GetBalanceSuccessEvent(Balance[] balance);
        public delegate void GetBalanceErrorEvent(long errorCode);
        public static GetBalanceSuccessEvent getBalanceSuccessEvent = null;
        public static GetBalanceErrorEvent getBalanceErrorEvent = null;
        public delegate void GetMonthlyPurchaseLimitSuccessEvent(System.Collections.Generic.List<PurchaseLimit> limitList);
        public delegate void GetMonthlyPurchaseLimitErrorEvent(long errorCode);
        public static GetMonthlyPurchaseLimitSuccessEvent getMonthlyPurchaseLimitSuccessEvent = null;
        public static GetMonthlyPurchaseLimitErrorEvent getMonthlyPurchaseLimitErrorEvent = null;
        public delegate void GetPurchaseProductSuccessEvent(System.Collections.Generic.List<Product> productList);
        public delegate void GetPurchaseProductErrorEvent(long errorCode);
        public static GetPurchaseProductSuccessEvent getPurchaseProductSuccessEvent = null;
        public static GetPurchaseProductErrorEvent getPurchaseProductErrorEvent = null;
        public delegate void AuthAuthenticateSuccessEvent(string result);
        public delegate void AuthAuthenticateErrorEvent(long errorCode);
        public static AuthAuthenticateSuccessEvent authAuthenticateSuccessEvent = null;
        public static AuthAuthenticateErrorEvent authAuthenticateErrorEvent = null;
        public delegate void GetPfuidByFBidSuccessEvent(System.Collections.Generic.List<FBUsers> fbUserList);
        public delegate void GetPfuidByFBidErrorEvent(long errorCode);
        public static GetPfuidByFBidSuccessEvent getPfuidByFBidSuccessEvent = null;
        public static GetPfuidByFBidErrorEvent getPfuidByFBidErrorEvent = null;
        public delegate void GetAppuidByPfidSuccessEvent(System.Collections.Generic.List<PlatformUsers> pfUserList);
        public delegate void GetAppuidByPfidErrorEvent(long errorCode);
        public static GetAppuidByPfidSuccessEvent getAppuidByPfidSuccessEvent = null;
        public static GetAppuidByPfidErrorEvent getAppuidByPfidErrorEvent = null;

        public delegate void CheckUpdateSuccessEvent(int statusCode);
                public delegate void CheckUpdateErrorEvent(long errorCode);
        public static CheckUpdateSuccessEvent checkUpdateSuccessEvent = null;
        public static CheckUpdateErrorEvent checkUpdateErrorEvent = null;
    }
}
