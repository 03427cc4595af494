/*
 * Displays one mail row: Initialize fills the title, the new marker and the present icons from a
 * MailPacket, and Update recomputes the elapsed-time label every frame against DateTimeUtil's
 * current time. Taps on the row are forwarded to the serialized MailBoxTopUIManager after this
 * row's packet is stored on it.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Packet;
using System;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Home.MailBox
{
    public class MailInfo : MonoBehaviour
    {
        #region 変数
        [SerializeField]
        private UISprite backgroundSprite;
        [SerializeField]
        private GameObject newSpriteObj;
        [SerializeField]
        private UILabel mailTitleLabel;
        [SerializeField]
        private UILabel deliveryDateTimeLabel;
        [SerializeField]
        private GameObject mailPresentNotReceivedSpriteObj;
        [SerializeField]
        private GameObject mailPresentReceivedSpriteObj;
        [SerializeField]
        private MailBoxTopUIManager uiManager;

        /// <summary>
        /// Null until Initialize runs; Update does nothing while it is null.
        /// </summary>
        private MailPacket mailPacket;
        #endregion

        #region メソッド
        private void Update()
        {
            if (mailPacket == null)
            {
                return;
            }

            DateTime deliveryDateTime = mailPacket.deliveryDate;
            DateTime nowDateTime = DateTimeUtil.Instance.NowDateTime;
            TimeSpan ts = nowDateTime - deliveryDateTime;
            
            string deliveryTimeText;
            // A delivery time in the future shows 0 minutes. Under an hour shows whole minutes,
            // e.g. 59 min 40 s shows 59; under a day shows whole hours, e.g. 23.9 h shows 23; a
            // day or more shows the delivery date.
            if (ts.TotalMilliseconds < 0)
            {
                deliveryTimeText = ReplaceTagText.ReplaceKey("Menu_Home_MailMinute", "[Minute]", string.Format("{0}", 0));
            }
            else if (ts.TotalHours < 1)
            {
                deliveryTimeText = ReplaceTagText.ReplaceKey("Menu_Home_MailMinute", "[Minute]", string.Format("{0}", (int)ts.TotalMinutes));
            }
            else if (ts.TotalDays < 1)
            {
                deliveryTimeText = ReplaceTagText.ReplaceKey("Menu_Home_MailHour", "[Hour]", string.Format("{0}", (int)ts.TotalHours));
            }
            else
            {
                deliveryTimeText = deliveryDateTime.ToString("yyyy/MM/dd");
            }

            deliveryDateTimeLabel.text = deliveryTimeText;
        }

        public void Initialize(MailPacket mailPacket)
        {
            this.mailPacket = mailPacket;
            
            mailTitleLabel.text = mailPacket.mailTitle;
            // Statuses other than UNREAD and READ leave the new marker as the prefab had it.
            if (mailPacket.mailStatusCode == MailStatusCode.UNREAD)
            {
                newSpriteObj.SetActive(true);
            }
            else if (mailPacket.mailStatusCode == MailStatusCode.READ)
            {
                newSpriteObj.SetActive(false);
            }
            
            // Present icons are handled only when both objects are assigned; both are hidden
            // first, then one is shown for an attached present, chosen by read status.
            if (mailPresentNotReceivedSpriteObj != null && mailPresentReceivedSpriteObj != null)
            {
                mailPresentNotReceivedSpriteObj.SetActive(false);
                mailPresentReceivedSpriteObj.SetActive(false);
                if (mailPacket.mailAttachmentStatusCode == MailPresentCode.ATTACHED)
                {
                    if (mailPacket.mailStatusCode == MailStatusCode.UNREAD)
                    {
                        mailPresentNotReceivedSpriteObj.SetActive(true);
                    }
                    else if (mailPacket.mailStatusCode == MailStatusCode.READ)
                    {
                        mailPresentReceivedSpriteObj.SetActive(true);
                    }
                }
            }
        }

        public void OnTapProc(ButtonName btnName)
        {
            // Order matters: the manager's MailItemBtn case reads mailPacket, so it must be set
            // before the tap is forwarded.
            uiManager.mailPacket = mailPacket;

            uiManager.OnTapProc(btnName);
        }
        #endregion
    }
}
