/*
 * Each frame, this drains the shared Global.QueueUI of XML messages and sends each one, by its
 * node name, to a handler inherited from OnUIGameReceive, passing the scene's GamePlayManager_CHAN
 * where a handler needs it. Start must run first: it finds the manager and its child UI components
 * (message box, chat, dealer settings, Ruong, GoldGem, HuVang) that the handlers use. Messages are
 * taken from the front and removed only after their handler returns.
 */
using System;
using System.Xml;
using UnityEngine;

public class OnUIGameReceive_CHAN : OnUIGameReceive
{
    private GamePlayManager_CHAN GamePlayCHAN;
    private void Start()
    {
        GamePlayCHAN = FindObjectOfType<GamePlayManager_CHAN>();
        // Children are looked up by exact name, so a renamed or missing child throws here and
        // leaves the later fields unassigned.
        msgBox = GamePlayCHAN.transform.Find("MessageBox").GetComponent<MessageBox>();
        chatBox = GamePlayCHAN.transform.Find("Chat").GetComponent<ChatManager>();
        settingDealer = GamePlayCHAN.transform.Find("SettingDealer").GetComponent<SettingDealerManager>();
        ruong = GamePlayCHAN.transform.Find("Ruong").GetComponent<RuongManager>();
        GoldGem=GamePlayCHAN.transform.Find("GoldGem").GetComponent<GoldGemManager>();
        huvang = GamePlayCHAN.transform.Find("HuVang").GetComponent<HuVangManager>();
    }
    /// <summary>
    /// Running once per frame means queued messages wait at most one frame before they are handled.
    /// </summary>
    private void Update()
    {
        OnUIReceive();
    }
    
    public void OnUIReceive()
    {
        try
        {
            // One call drains every message queued so far, so a burst of messages is handled
            // within the same frame.
            while (Global.QueueUI.Count > 0)
            {
                XmlNode nodeReceive = (XmlNode)Global.QueueUI[0];
                string nameMethod = nodeReceive.Name;
                // Every "G" is removed, not only a prefix, so "G011" becomes "011" and "GI001"
                // becomes "I001". A name with no matching case is removed without any effect.
                switch (nameMethod.Replace("G", ""))
                {
                    case "011":
                        ReceiveFailSelectPos(nodeReceive);
                        break;
                    case "010":
                        ReceiveSelectPos(nodeReceive, GamePlayCHAN);
                        break;
                    case "025":
                        ReceiveStandUp(nodeReceive, GamePlayCHAN);
                        break;
                    case "017":
                        msgBox.Show("Không thể bắt đầu chơi !");
                        break;
                    case "003":
                        ReceiveJoinBoard(nodeReceive, GamePlayCHAN);
                        break;
                    case "049":
                        ReceiveChangeOwner(nodeReceive, GamePlayCHAN);
                        break;
                    case "032":
                        ReceiveListWinnerFreeInvite(nodeReceive, GamePlayCHAN);
                        break;
                    case "129":
                        GoldChestInfoBonus(nodeReceive);
                        break;
                    case "009":
                        ReceiveCHAT(nodeReceive, GamePlayCHAN);
                        break;
                    case "043":
                        ReceiveLockBoard(nodeReceive, GamePlayCHAN);
                        break;
                    case "046":
                        ReceiveKickOut(nodeReceive, GamePlayCHAN);
                        break;
                    case "034":
                        ReceiveDataRuong(nodeReceive);
                        break;
                    case "I001":
                        ReceiveChangeWinGold(nodeReceive);
                        break;
                    case "021":
                        ReceivePlaySmile(nodeReceive, GamePlayCHAN);
                        break;
                    case "016":
                        ReceiveStartMatch(nodeReceive, GamePlayCHAN);
                        break;
                    case "100":
                        ReceiveTichGem(nodeReceive, GamePlayCHAN);
                        break;
                }
                // The count is checked again because a handler may have emptied the queue.
                if (Global.QueueUI.Count > 0)
                    Global.QueueUI.RemoveAt(0);
            }
        }catch (Exception ex) {
            // The failing front message is discarded and the loop stops, so later messages wait
            // for the next Update.
            if (Global.QueueUI.Count > 0)
                Global.QueueUI.RemoveAt(0);
            Debug.Log("OnUIGameReceive_CHAN OnUIReceive:" + ex.Message + " - StackTrace: "+ex.StackTrace);
        }
    }
}
