/*
 * Classifies a throw of four integer values by how many of them equal 0. CountKind does the
 * counting, and IsChan turns that count into an even/odd verdict. ListKQ combines the verdict with
 * the count into a comma-separated result list.
 */
using System;
using UnityEngine;

public static class SocDiaRule
{

    /// <summary>
    /// Đếm số màu tương ứng trong lần tung.
    /// </summary>
    /// <param name="indexKind">1 là úp đỏ. 0 là ngửa trắng</param>
    public static int CountKind(int XN1, int XN2, int XN3, int XN4,int indexKind)
    {
        int total = 0;
        if(XN1==indexKind)
        {
            total++;
        }
        if (XN2 == indexKind)
        {
            total++;
        }
        if (XN3 == indexKind)
        {
            total++;
        }
        if (XN4 == indexKind)
        {
            total++;
        }
        return total++;

    }

    /// <summary>
    /// True when the number of zeros is 0, 2 or 4, and false when it is 1 or 3.
    /// </summary>
    public static bool IsChan(int XN1, int XN2, int XN3, int XN4)
    {
        bool result = false;
        if (SocDiaRule.CountKind(XN1,XN2,XN3,XN4,0) == 4 || CountKind(XN1, XN2, XN3, XN4, 0) == 0 || CountKind(XN1, XN2, XN3, XN4, 0) == 2)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Danh sách kết quả: 1: chẳn, 2 lẻ, 3 bốn đỏ, 4 bốn trắng, 5 ba đỏ, 6 ba trắng
    /// </summary>
    public static string ListKQ(int XN1, int XN2,int XN3, int XN4)
    {
        string strResult = "";
        if (IsChan(XN1,XN2,XN3, XN4))
        {
           strResult += "1";
        }
        else
        {
            strResult += "2";
        }
        int countRed = CountKind(XN1, XN2, XN3, XN4, 0);
        string refBon = "";
        if (countRed == 4)
        {
            refBon = "3";
        }
        string refMotTrang = "";
        if (countRed == 0)
        {
            refMotTrang = "4";
        }
        string refMotDo = "";
        if (countRed == 3)
        {
            refMotDo = ("5");
        }
        string refMotTrang2 = "";
        if (countRed == 1)
        {
            refMotTrang2 = "6";
        }
        string temp= strResult;
        if (refBon != "")
        {
            temp+=","+ refBon;
        }
        if (refMotTrang != "")
        {
            temp+=","+ refMotTrang;
        }
        if (refMotDo != "")
        {
            temp+=","+ refMotDo;
        }
        if (refMotTrang2 != "")
        {
            temp+=","+ refMotTrang2;
        }
        return temp;
    }

    /// <summary>
    /// Uses Unity's integer overload, which excludes max, so randRange(0, 4) returns 0 to 3.
    /// </summary>
    public static int randRange(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }
}
