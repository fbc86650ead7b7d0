using UnityEngine;

public class MyTools
{
	//The text of a text resource
	public static string loadTxt(string name)
	{
		return Resources.Load<TextAsset>(name).text;
	}

	//Its lines, empty ones left out
	public static string[] splitTxt(string text)
	{
		return text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
	}
}
