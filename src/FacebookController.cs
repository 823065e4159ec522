using UnityEngine;
using Facebook.Unity;

public class FacebookController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// All members here have empty bodies, so this component does nothing.
	/// </summary>
	public void shareLink(){
	
	}

	void CallFBLogin()
	{
	}

	private void OnInitComplete()
    {
	}

    private void OnHideUnity(bool isGameShown)
    {
    }
}
