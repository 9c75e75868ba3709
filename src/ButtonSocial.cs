/*
 * Opens the social site's tweet page with the share message, the description and the store link,
 * joined by newlines and escaped as one text parameter.
 */
using UnityEngine;

public class ButtonSocial : MonoBehaviour 
{
	private string googlePlayURL = "https://play.google.com/store/apps/details?id=com.example.thedungeontiny";
	private string twitterURL    = "http://twitter.com/intent/tweet";
	private string twitterNameParams  = "Check this Game!!!";
	private string twitterNameDescriptions  = "";


	public void ButtonTwitter()
	{
		Application.OpenURL (twitterURL + "?text=" + WWW.EscapeURL (twitterNameParams + "\n" + twitterNameDescriptions +  "\n" + googlePlayURL));
	}
}
