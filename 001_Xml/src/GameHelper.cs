/*
 * Static extension helpers used across the game. They toggle activation only when the state
 * changes, assign sprites looked up through ImageMgr, and set animator integers from
 * AnimationType. They also parse separator-delimited strings into float or int arrays and spell
 * one- or two-digit number strings as Chinese numerals.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;
 
public static class GameHelper
{
    public static void SetActiveSafely(this GameObject go, bool active = false)
    {
        // Calls SetActive only when activeSelf differs; the default argument deactivates.
        if (go.activeSelf == active)
        {
            return;
        }
        go.SetActive(active);
    }
    public static void SetSprite(this Image image, string str)
    {
        // The sprite comes from ImageMgr.instance looked up by str.
        image.sprite = ImageMgr.instance.GetSprite(str);
    }
    public static void SetInteger(this Animator anim, string condition, AnimationType type)
    {
        anim.SetInteger(condition, (int) type); 
    }
    /// 将字符串转换为float数组
    public static float[] ToFloatArr(this string str, char separator)
	{
		// Every piece must parse, so an empty piece from a trailing separator, as in "1.5,2,"
		// split on ',', makes float.Parse throw. InvariantCulture fixes '.' as the decimal point
		// on any device, so "1.5,2" gives {1.5, 2}.
		string[] strRaw = str.Split(new char[]{separator});
		List<float> fList = new List<float>();
		for(int i = 0; i < strRaw.Length; i++)
		{
			fList.Add(float.Parse(strRaw[i], CultureInfo.InvariantCulture));
		}
	 
		return fList.ToArray();
	}
	

	/// 将字符串转换为int数组
	public static int[] ToIntArr(this string str, char separator)
	{
		string[] strRaw = str.Split(new char[]{separator});
		List<int> iList = new List<int>();
		for(int i = 0; i < strRaw.Length; i++)
		{
			// Unlike ToFloatArr, this parse uses the current culture; it throws on an empty or
			// non-integer piece, as in "3|4|" split on '|'.
			iList.Add(int.Parse(strRaw[i]));
		}
	 
		return iList.ToArray();
	}
    /// <summary>
    /// Builds the Chinese reading of a one- or two-digit string: "15" gives 十五, "20" gives 二十, "37"
    /// gives 三十七, and "7" gives 七. A string of any other length returns an empty string.
    /// </summary>
    public static string SetStringToChinese(this string str)
    {
        string tempStr = string.Empty;
        if (str.Length == 2)
        {
            // A leading 1 drops the digit, so "12" reads 十二 rather than 一十二.
            if (str[0].ToString() == "1")
            {
                tempStr = tempStr + "十";
            }
            else
            {
                tempStr = tempStr + StringToChinese(str[0].ToString()) + "十";
            }
            // A trailing zero adds nothing, so "10" is just 十.
            if (str[1].ToString() == "0")
            {
            }
            else
            {
                tempStr = tempStr + StringToChinese(str[1].ToString());
                
            }
        }
        else if(str.Length == 1)
        {
            tempStr = tempStr + StringToChinese(str[0].ToString());
        }

        return tempStr;
    }

    /// <summary>
    /// Maps one digit character to its Chinese numeral; any other input yields an empty string, so
    /// a non-digit simply disappears from the result.
    /// </summary>
    static string StringToChinese(string number)
    {
        string tempStr = string.Empty;
        switch (number)
        {
            case "0":
                {
                    tempStr = "零";
                }
                break;
            case "1":
                {
                    tempStr = "一";
                }
                break;
            case "2":
                {
                    tempStr = "二";
                }
                break;
            case "3":
                {
                    tempStr = "三";
                }
                break;
            case "4":
                {
                    tempStr = "四";
                }
                break;
            case "5":
                {
                    tempStr = "五";
                }
                break;
            case "6":
                {
                    tempStr = "六";
                }
                break;
            case "7":
                {
                    tempStr = "七";
                }
                break;
            case "8":
                {
                    tempStr = "八";
                }
                break;
            case "9":
                {
                    tempStr = "九";
                }
                break;
            default:break;
        }
        return tempStr;
    }
  
}
