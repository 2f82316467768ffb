/*
 * Turns one roll of three dice, each valued 1 to 6, into a comma-separated list of the bet codes
 * that win. ListKQ calls each GetKind helper and joins the ones that return something. The groups
 * are: the dice faces themselves (1–6), face pairs (7–21), exact totals (22–35), small or big
 * (36–37), doubles (38–43), a specific triple (44–49) and any triple (50). Every method is static
 * and keeps no state, so calls can come in any order.
 */
using System;


using UnityEngine;


using Random = System.Random;



public static class SicboRule

{

    public static string GetKind1to6(int XN1, int XN2, int XN3)

    {



        // Returns the dice values unchanged, so each face is its own code and repeats are kept: a
        // roll of 2,2,5 gives "2,2,5".
        return XN1 + "," + XN2 + "," + XN3;

    }



    #region Tôm Cá 45x1

    /// <summary>
    /// Each of the fifteen distinct face pairs maps to one code, in order: (1,2)=7, (1,3)=8, up to
    /// (5,6)=21. A code is added whenever both faces appear. For example, 1,3,5 gives "8,10,17",
    /// and a triple gives "".
    /// </summary>
    public static string GetKind7to21(int XN1, int XN2, int XN3)

    {

        string re = "";

        if (HasXNCheck(XN1, XN2, XN3, 1) && HasXNCheck(XN1, XN2, XN3, 2)) re += ",7";

        if (HasXNCheck(XN1, XN2, XN3, 1) && HasXNCheck(XN1, XN2, XN3, 3)) re += ",8";

        if (HasXNCheck(XN1, XN2, XN3, 1) && HasXNCheck(XN1, XN2, XN3, 4)) re += ",9";

        if (HasXNCheck(XN1, XN2, XN3, 1) && HasXNCheck(XN1, XN2, XN3, 5)) re += ",10";

        if (HasXNCheck(XN1, XN2, XN3, 1) && HasXNCheck(XN1, XN2, XN3, 6)) re += ",11";

        if (HasXNCheck(XN1, XN2, XN3, 2) && HasXNCheck(XN1, XN2, XN3, 3)) re += ",12";

        if (HasXNCheck(XN1, XN2, XN3, 2) && HasXNCheck(XN1, XN2, XN3, 4)) re += ",13";

        if (HasXNCheck(XN1, XN2, XN3, 2) && HasXNCheck(XN1, XN2, XN3, 5)) re += ",14";

        if (HasXNCheck(XN1, XN2, XN3, 2) && HasXNCheck(XN1, XN2, XN3, 6)) re += ",15";

        if (HasXNCheck(XN1, XN2, XN3, 3) && HasXNCheck(XN1, XN2, XN3, 4)) re += ",16";

        if (HasXNCheck(XN1, XN2, XN3, 3) && HasXNCheck(XN1, XN2, XN3, 5)) re += ",17";

        if (HasXNCheck(XN1, XN2, XN3, 3) && HasXNCheck(XN1, XN2, XN3, 6)) re += ",18";

        if (HasXNCheck(XN1, XN2, XN3, 4) && HasXNCheck(XN1, XN2, XN3, 5)) re += ",19";

        if (HasXNCheck(XN1, XN2, XN3, 4) && HasXNCheck(XN1, XN2, XN3, 6)) re += ",20";

        if (HasXNCheck(XN1, XN2, XN3, 5) && HasXNCheck(XN1, XN2, XN3, 6)) re += ",21";

        // Every appended code carries a leading comma, so the first character is dropped, but only
        // when at least one code was added.
        if (re.Equals("")==false)

            re = re.Substring(1);

        return re;

    }



    /// <summary>
    /// True when at least one die shows XNCheck. How many dice show it does not matter here.
    /// </summary>
    public static bool HasXNCheck(int XN1, int XN2, int XN3, int XNCheck)

    {

        bool re = false;

        if (XN1 == XNCheck || XN2 == XNCheck || XN3 == XNCheck)

        {

            re = true;

        }

        return re;

    }

    #endregion



    #region Chẵn 1,9

    public static string GetKind22to35(int XN1, int XN2, int XN3)

    {

        // Each total from 4 to 17 maps to code Total + 18, so a total of 10 gives "28". Totals of
        // 3 and 18 get no code.
        int Total = XN1 + XN2 + XN3;

        if (Total >= 4 && Total <= 17)

            return (Total + 18) + "";

        return "";

    }

    #endregion



    #region Bão 30x1

    /// <summary>
    /// Counts how many of the three dice equal XNCheck. The result is 0 to 3.
    /// </summary>
    public static int CountXNCheck(int XN1, int XN2, int XN3, int XNCheck)

    {

        int re = 0;

        if (XN1 == XNCheck) re++;

        if (XN2 == XNCheck) re++;

        if (XN3 == XNCheck) re++;

        return re;

    }

    

    /// <summary>
    /// Three dice can hold only one repeated face, so at most one code is returned. A triple also
    /// counts as a double: 4,4,4 gives "41".
    /// </summary>
    public static string GetKind38to43(int XN1, int XN2, int XN3)

    {

        if (CountXNCheck(XN1, XN2, XN3, 1) >= 2)

            return "38";

        if (CountXNCheck(XN1, XN2, XN3, 2) >= 2)

            return "39";

        if (CountXNCheck(XN1, XN2, XN3, 3) >= 2)

            return "40";

        if (CountXNCheck(XN1, XN2, XN3, 4) >= 2)

            return "41";

        if (CountXNCheck(XN1, XN2, XN3, 5) >= 2)

            return "42";

        if (CountXNCheck(XN1, XN2, XN3, 6) >= 2)

            return "43";

        return "";

    }



    /// <summary>
    /// Only three equal dice match, mapping face 1–6 to codes 44–49.
    /// </summary>
    public static string GetKind44to49(int XN1, int XN2, int XN3)

    {

        if (CountXNCheck(XN1, XN2, XN3, 1) == 3)

            return "44";

        if (CountXNCheck(XN1, XN2, XN3, 2) == 3)

            return "45";

        if (CountXNCheck(XN1, XN2, XN3, 3) == 3)

            return "46";

        if (CountXNCheck(XN1, XN2, XN3, 4) == 3)

            return "47";

        if (CountXNCheck(XN1, XN2, XN3, 5) == 3)

            return "48";

        if (CountXNCheck(XN1, XN2, XN3, 6) == 3)

            return "49";

        return "";

    }



    public static string GetKind50(int XN1, int XN2, int XN3)

    {

        // Adds the any-triple code alongside the specific triple code from GetKind44to49.
        if (CountXNCheck(XN1, XN2, XN3, 1) == 3 ||

            CountXNCheck(XN1, XN2, XN3, 2) == 3 ||

            CountXNCheck(XN1, XN2, XN3, 3) == 3 ||

            CountXNCheck(XN1, XN2, XN3, 4) == 3 ||

            CountXNCheck(XN1, XN2, XN3, 5) == 3 ||

            CountXNCheck(XN1, XN2, XN3, 6) == 3)

        {

            return "50";

        }

        return "";

    }

    #endregion



    /// <summary>
    /// Any triple returns "" before the total is checked, so a triple never wins small or big.
    /// Otherwise totals 4–10 give "36" and 11–17 give "37".
    /// </summary>
    public static string GetKind36to37(int XN1, int XN2, int XN3)

    {

        if (CountXNCheck(XN1, XN2, XN3, 1) == 3||

           CountXNCheck(XN1, XN2, XN3, 2) == 3 ||

           CountXNCheck(XN1, XN2, XN3, 3) == 3 ||

           CountXNCheck(XN1, XN2, XN3, 4) == 3 ||

           CountXNCheck(XN1, XN2, XN3, 5) == 3 ||

           CountXNCheck(XN1, XN2, XN3, 6) == 3)

        {

            return "";

        }else{

            int Total = XN1+XN2+XN3;

            if(Total >=4 && Total <= 10)

                return "36";

            else if(Total >=11 && Total <= 17)

                return "37";

            else

            return "";

        }

    }



    #region Danh Sách

    /// <summary>
    /// Worked roll 2,2,5 gives "2,2,5,14,27,36,39": the faces, pair (2,5)=14, total 9+18=27, small
    /// 36, and double 2=39. There are no triple codes.
    /// </summary>
    public static string ListKQ(int XN1, int XN2, int XN3)

    {

        string kind1to6 = GetKind1to6(XN1, XN2, XN3);

        string kind7to21 = GetKind7to21(XN1, XN2, XN3);

        string kind22to35 = GetKind22to35(XN1, XN2, XN3);

        string kind36to37 = GetKind36to37(XN1, XN2, XN3);

        string kind38to43 = GetKind38to43(XN1, XN2, XN3);

        string kind44to49 = GetKind44to49(XN1, XN2, XN3);

        string kind50 = GetKind50(XN1, XN2, XN3);

        // The dice part is never empty, so the result always starts with the three faces and later
        // parts only add codes.
        string kq = kind1to6;

        if (!kind7to21.Equals(""))

            kq += "," + kind7to21;

        if (!kind22to35.Equals(""))

            kq += "," + kind22to35;

        if (!kind36to37.Equals(""))

            kq += "," + kind36to37;

        if (!kind38to43.Equals(""))

            kq += "," + kind38to43;

        if (!kind44to49.Equals(""))

            kq += "," + kind44to49;

        if (!kind50.Equals(""))

            kq += "," + kind50;

        return kq;

    }



    #endregion

};
