/*
 * Opens the platform share sheet through NativeShare, titled with the product name and carrying
 * title, content and a store link built from Application.identifier. Callurl opens the same store
 * page. CallShare1 and CallShareMainMenu build identical shares.
 */
using UnityEngine;

public class Share : MonoBehaviour {
    public string title, content, IOSRateURL;
    string appUrl;

    void Start () {

      appUrl = "https://play.google.com/store/apps/details?id="+ Application.identifier;

    }

		public void CallShare1()
		{
			new NativeShare()
			 .SetTitle(Application.productName)
					 .SetText(title+"\n"+content
									+"\n"+"https://play.google.com/store/apps/details?id="+Application.identifier)
					.Share();
		}


    public void Callurl()
    {
      Application.OpenURL(appUrl);
    }

    public void CallShareMainMenu()
    {
      new NativeShare()
       .SetTitle(Application.productName)
           .SetText(title+"\n"+content
                  +"\n"+"https://play.google.com/store/apps/details?id="+Application.identifier)
          .Share();
    }
}
