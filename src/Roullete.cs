/*
 * Holds the roulette bet-group table and its lookups, plus the message codes and server address
 * used when sending bets. ListGroup's index is the group ID exchanged with the server, and display
 * code turns IDs into cell names and labels through it. TILEGoupBet and GetColorNumKQ give each
 * group or number an integer class.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

static public class RouletteRule
{
    /// <summary>
    /// Order is significant: 0 to 36 are single numbers, 37 to 96 pairs, 97 to 110 triples, 111 to
    /// 133 groups of four and 134 to 145 the named groups. Every name starts and ends with an
    /// underscore, which NameGoupBet and TILEGoupBet depend on.
    /// </summary>
    static public string[] ListGroup = new[] {"_0_", "_1_", "_2_", "_3_", "_4_", "_5_", "_6_", "_7_", "_8_", "_9_", "_10_", "_11_", "_12_", "_13_", "_14_", "_15_", "_16_", "_17_", "_18_", "_19_", "_20_", "_21_", "_22_", "_23_", "_24_", "_25_", "_26_", "_27_", "_28_", "_29_", "_30_", "_31_", "_32_", "_33_", "_34_", "_35_", "_36_", "_0_1_", "_0_2_", "_0_3_", "_1_2_", "_2_3_", "_1_4_", "_2_5_", "_3_6_", "_4_5_", "_5_6_", "_4_7_", "_5_8_", "_6_9_", "_7_8_", "_8_9_", "_7_10_", "_8_11_", "_9_12_", "_10_11_", "_11_12_", "_10_13_", "_11_14_", "_12_15_", "_13_14_", "_14_15_", "_13_16_", "_14_17_", "_15_18_", "_16_17_", "_17_18_", "_16_19_", "_17_20_", "_18_21_", "_19_20_", "_20_21_", "_19_22_", "_20_23_", "_21_24_", "_22_23_", "_23_24_", "_22_25_", "_23_26_", "_24_27_", "_25_26_", "_26_27_", "_25_28_", "_26_29_", "_27_30_", "_28_29_", "_29_30_", "_28_31_", "_29_32_", "_30_33_", "_31_32_", "_32_33_", "_31_34_", "_32_35_", "_33_36_", "_34_35_", "_35_36_", "_0_1_2_", "_0_2_3_", "_1_2_3_", "_4_5_6_", "_7_8_9_", "_10_11_12_", "_13_14_15_", "_16_17_18_", "_19_20_21_", "_22_23_24_", "_25_26_27_", "_28_29_30_", "_31_32_33_", "_34_35_36_", "_0_1_2_3_", "_1_2_4_5_", "_2_3_5_6_", "_4_5_7_8_", "_5_6_8_9_", "_7_8_10_11_", "_8_9_11_12_", "_10_11_13_14_", "_11_12_14_15_", "_13_14_16_17_", "_14_15_17_18_", "_16_17_19_20_", "_17_18_20_21_", "_19_20_22_23_", "_20_21_23_24_", "_22_23_25_26_", "_23_24_26_27_", "_25_26_28_29_", "_26_27_29_30_", "_28_29_31_32_", "_29_30_32_33_", "_31_32_34_35_", "_32_33_35_36_", "_1st_", "_2nd_", "_3rd_", "_1to12_", "_13to24_", "_25to36_", "_1to18_", "_19to36_", "_chan_", "_le_", "_do_", "_den_"};
    /// <summary>
    /// Linear search returning the first matching index, or -1 when the name is absent.
    /// </summary>
    static public int GetIDGroup(string textGroup)
    {
        int ID =-1;
        for (int i = 0; i < ListGroup.Length; i++)
            if (ListGroup[i]==textGroup)
                return i;
        return ID;
    }
    /// <summary>
    /// An ID outside 0 to 145 makes the array access throw.
    /// </summary>
    static public string GetNameGroupByID(int ID)
    {
        return ListGroup[ID];
    }
    /// <summary>
    /// Named groups get fixed labels. Any other name has its underscores turned into commas and the
    /// outer two dropped, so _0_1_ becomes ,0,1, and then 0,1.
    /// </summary>
    static public string NameGoupBet(string textGroup)
    {
        switch(textGroup)
        {
            case "_1st_":return "1ST";
            case "_2nd_":return "2ND";
            case "_3rd_":return "3RD";
            case "_1to12_":return "1 - 12";
            case "_13to24_":return "13 - 24";
            case "_25to36_":return "25 - 36";
            case "_1to18_":return "1 - 18";
            case "_19to36_":return "19 - 36";
            case "_chan_":return "CHẴN";
            case "_le_":return "LẺ";
            case "_do_":return "ĐỎ";
            case "_den_":return "ĐEN";
            default: 
                textGroup = textGroup.Replace("_", ",");
                return textGroup.Substring(1, textGroup.Length - 2);                
        }
    }
    /// <summary>
    /// Returns 2 or 1 for the named groups. For number groups the count of numbers decides: 1 gives
    /// 30, 2 gives 15, 3 gives 10 and 4 gives 7. For example, _13_14_16_17_ gives 7, and five or
    /// more numbers give 0.
    /// </summary>
    static public int TILEGoupBet(string textGroup)
    {
        int tile = 0;
        switch (textGroup)
        {
            case "_1st_": return 2;
            case "_2nd_": return 2;
            case "_3rd_": return 2;
            case "_1to12_": return 2;
            case "_13to24_": return 2;
            case "_25to36_": return 2;
            case "_1to18_": return 1;
            case "_19to36_": return 1;
            case "_chan_": return 1;
            case "_le_": return 1;
            case "_do_": return 1;
            case "_den_": return 1;
            default:
                textGroup = textGroup.Replace("_", ",");
                textGroup =  textGroup.Substring(1, textGroup.Length - 2);
                switch(textGroup.Split(',').Length)
                {
                    case 1: return 30;
                    case 2: return 15;
                    case 3: return 10;
                    case 4: return 7;
                }
                break;
        }
        return tile;
    }
    /// <summary>
    /// Returns 3 for 0, 2 for the eighteen listed numbers and 1 for any other value, including
    /// values outside 0 to 36. The listed set matches RedNum in ItemPhienRoulette.
    /// </summary>
    static public int GetColorNumKQ(int numKQ)
    {
        switch (numKQ)
        {
            case 0:
                return 3;
            case 1:
            case 3:
            case 5:
            case 7:
            case 9:
            case 12:
            case 14:
            case 16:
            case 18:
            case 19:
            case 21:
            case 23:
            case 25:
            case 27:
            case 30:
            case 32:
            case 34:
            case 36: return 2;
            default:return 1;
        }
    }
}
/// <summary>
/// The three-digit codes match the literals in OnUIReceive's switch and the prefixes of the strings
/// the send methods build.
/// </summary>
public static class PubMessage_Roullete
{
    public const string CheckLoginMK = "001";
    public const string JoinLobbyMK = "002";
    public const string GDDatCuocMK = "003";
    public const string GDKetQuaMK = "004";
    public const string SendBETMK = "005";
    public const string RefreshTotalBetRoulleteMK = "006";
    public const string HistoryOwnerBetMK = "007";
    public const string DetailBetPhienMK = "008";
    public const string SelectPhienByPageIndexMK = "010";
    public const string QuitMK = "009";
    /// <summary>
    /// Appended by SentBET as the last two fields of the bet message.
    /// </summary>
    public static string IPADDRESS = "";
    public static string PORT = "";
}
