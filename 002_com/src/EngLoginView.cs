/*
 * Builds and runs a sign-in window from a prefab. openView copies the prefab, finds its widgets by
 * child path, wires every button and fills in the last stored account if a password is stored
 * with it. Each click checks its inputs and then hands the work to EngAndroidSDKManager. One
 * register panel serves both new accounts and guest binding, and its title text picks which API
 * is called. openView must run before any other member, because it assigns every widget field.
 */
using UnityEngine;

public class EngLoginView{
	
	/// <summary>
	/// Created on the first read of Instance. closeView never clears it, so later opens reuse the
	/// same object and overwrite its fields.
	/// </summary>
	static EngLoginView instance;
	public string url{
		get {
			return "UI/Login/EngLoginView.assetbundle";
		}
	}
	
	public static EngLoginView Instance{
		get{
			if( instance == null ){
				instance = new EngLoginView();
			}
			return instance;
		}
	}
	
	
	public GameObject obj;
	WWW curWWW;
	
	GameObject registerObj;
	GameObject loginObj;

	Button btnLogin;
	Button btnToRegister;
	Button btnFbLogin;
	Button btnCloseLogin;
	Button btnFastLogin;

	UIInput inpUserName;
	UIInput inpPassword;

	AuthClickDelegate clickDelegate;

    Button btnTipOk;
    Button btnTipCancel;

    Button btnRegister;
    Button btnCloseReg;

    UIInput inpRegUserName;
    UIInput inpRegNewPsw;
    UIInput inpRegNewPsw1;

    UILabel regTitle;

    GameObject _tipObj;

    /// <summary>
    /// Reset to false by openView and set to true only by ShowBindTip. While true, closing the
    /// register panel still finishes the login through CallLoginCallback.
    /// </summary>
    public bool IsFastLogin = false;

	public void openView( GameObject view ){
        IsFastLogin = false;
		// The copy stays hidden while its children are looked up and wired, and is shown only once
		// setup is complete.
		obj = Object.Instantiate( view ) as GameObject;
		obj.SetActive( false );

        // These paths must match the prefab's hierarchy. If a child is missing, FindChild returns
        // null and the .gameObject access throws.
        _tipObj = obj.transform.FindChild("tip").gameObject;
        _tipObj.SetActive(false);

		registerObj = obj.transform.FindChild("register").gameObject;
		loginObj = obj.transform.FindChild("login").gameObject;
		registerObj.SetActive(false);
		loginObj.SetActive(true);

		btnLogin = obj.transform.FindChild("login/btn_login").gameObject.GetComponent<Button>();
		btnToRegister = obj.transform.FindChild("login/btn_register").gameObject.GetComponent<Button>();
		btnFbLogin = obj.transform.FindChild("login/btn_facebookLogin").gameObject.GetComponent<Button>();
		btnCloseLogin = obj.transform.FindChild("login/bg/btn_close").gameObject.GetComponent<Button>();
		btnFastLogin = obj.transform.FindChild("login/btn_fastlogin").gameObject.GetComponent<Button>();

		inpUserName = obj.transform.FindChild("login/inp_account").gameObject.GetComponent<UIInput>();
		inpPassword = obj.transform.FindChild("login/inp_psw").gameObject.GetComponent<UIInput>();

        btnTipOk = obj.transform.FindChild("tip/tanchuang1/btn_one").gameObject.GetComponent<Button>();
        btnTipCancel = obj.transform.FindChild("tip/tanchuang1/btn_two").gameObject.GetComponent<Button>();

		// Closing the login panel quits the whole application instead of going back to a previous
		// screen.
		btnCloseLogin.onClick = ( GameObject go) => {
			Application.Quit();
		};


		btnToRegister.onClick = ToRegisterOnClick;
		btnFbLogin.onClick = FbLoginOnClick;
		btnFastLogin.onClick = FastLoginOnClick;

		btnLogin.onClick = LoginOnClick;

        btnTipOk.onClick = TipOkOnClick;
        btnTipCancel.onClick = TipCancelOnClick;

        btnRegister = obj.transform.FindChild("register/btn_register").gameObject.GetComponent<Button>();
        btnCloseReg = obj.transform.FindChild("register/bg/btn_close").gameObject.GetComponent<Button>();

        inpRegUserName = obj.transform.FindChild("register/inp_username").gameObject.GetComponent<UIInput>();
        inpRegNewPsw = obj.transform.FindChild("register/inp_psw").gameObject.GetComponent<UIInput>();
        inpRegNewPsw1 = obj.transform.FindChild("register/inp_psw_confirm").gameObject.GetComponent<UIInput>();

        regTitle = obj.transform.FindChild("register/bg/biaoti/title_bg/title").gameObject.GetComponent<UILabel>();

        btnRegister.onClick = RegisterOnClick;
        // Returns to the login panel. In the bind flow, closing without binding still completes
        // the guest login.
        btnCloseReg.onClick = (GameObject go) =>
        {
            loginObj.SetActive(true);
            registerObj.SetActive(false);

            if (IsFastLogin)
            {
                EngAndroidSDKManager.GetInstance().CallLoginCallback();
            }
        };

		obj.SetActive( true);
		// Assigns the layer to the root and, recursively, to every descendant, so the whole window
		// draws on TopUI.
		SetLayer( obj, LayerMask.NameToLayer("TopUI") );

        SetLastLogin();
	}

	public void SetClickDelegate( AuthClickDelegate dele ){
		clickDelegate = dele;
	}

	void SetLastLogin()
	{
		string user, psw;
		EngAndroidSDKManager.GetInstance().GetLastAccount(out user, out psw);

		// The fields are filled, and the guest button hidden, only when both the stored name and
		// the stored password are non-empty. SaveLastAccount keeps no password, so only one kept by an
		// older build, before its first sign-in here, fills them.
		if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(psw))
		{
			inpUserName.value = user;
			inpPassword.value = psw;

			btnFastLogin.SetActive(false);	
		}
	}

	public void closeView(){
		if( obj != null ){
			obj.SetActive( false);
			GameObject.Destroy( obj );
		}
		// obj is null afterwards, so a second call does nothing.
		obj = null;
	}

	/// <summary>
	/// Walks the tree depth-first, setting each object's layer before visiting its children.
	/// </summary>
	public static void SetLayer(GameObject go, int layer ) {
		go.layer = layer;
		Transform t = go.transform;
		for(int i = 0,imax = t.childCount; i < imax; ++i) {
			Transform child = t.GetChild(i);
			SetLayer(child.gameObject,layer);			
		}
	}

	void ToRegisterOnClick( GameObject go ){
		loginObj.SetActive( false );
		registerObj.SetActive( true );

        // This title text also acts as the mode flag. RegisterOnClick compares it to "Register",
        // so changing this string changes which API gets called.
        regTitle.text = "Register";
        btnRegister.label.text = "Register immediately";
	}

	void FbLoginOnClick( GameObject go ){
		EngAndroidSDKManager.GetInstance().FacebookLogin();
	}

	void FastLoginOnClick( GameObject go ){
		// The device's unique identifier serves as the guest account's identity.
		EngAndroidSDKManager.GetInstance().CallFastLoginApi( SystemInfo.deviceUniqueIdentifier );
	}

	void LoginOnClick( GameObject go )
	{
		// Only empty values are rejected. A name made of spaces gets through.
		if (string.IsNullOrEmpty(inpUserName.value))
		{
			EngAndroidSDKManager.GetInstance().ShowTip("username is empty");
			return;
		}

		if (string.IsNullOrEmpty(inpPassword.value))
		{
			EngAndroidSDKManager.GetInstance().ShowTip("password is empty");
			return;
		}

		EngAndroidSDKManager.GetInstance().CallLoginApi( inpUserName.value, inpPassword.value  );
	}

    void RegisterOnClick(GameObject go)
    {
        if (string.IsNullOrEmpty(inpRegUserName.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("new username is empty");
            return;
        }

        // The checks run in order and the first failure shows its tip. For example, entering "abc"
        // and "abd" passes both empty checks and stops at the mismatch.
        if (string.IsNullOrEmpty(inpRegNewPsw.value) || string.IsNullOrEmpty(inpRegNewPsw1.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("new password is empty");
            return;
        }

        if (inpRegNewPsw.value != inpRegNewPsw1.value)
        {
            EngAndroidSDKManager.GetInstance().ShowTip("two new password is not same");
            return;
        }

        // Any title other than "Register", such as "Bind User" set by TipOkOnClick, sends the
        // entries to the bind API.
        if (regTitle.text == "Register")
        {
            EngAndroidSDKManager.GetInstance().CallRegisterApi(inpRegUserName.value, inpRegNewPsw1.value);
        }
        else
        {
            EngAndroidSDKManager.GetInstance().CallBindUserApi(inpRegUserName.value, inpRegNewPsw1.value);
        }

    }

    /// <summary>
    /// This needs openView to have run, since _tipObj is set there. Marking IsFastLogin makes the
    /// bind flow finish the login even if the user abandons it.
    /// </summary>
    public void ShowBindTip()
    {
        _tipObj.SetActive( true);
        IsFastLogin = true;
    }

    /// <summary>
    /// Switches the shared register panel into bind mode by relabelling its title and its button.
    /// </summary>
    void TipOkOnClick(GameObject go)
    {
        _tipObj.SetActive(false);

        loginObj.SetActive(false);
        registerObj.SetActive(true);

        regTitle.text = "Bind User";
        btnRegister.label.text = "Bind immediately";
    }

    /// <summary>
    /// Declining to bind skips the register panel and continues the login straight away.
    /// </summary>
    void TipCancelOnClick(GameObject go)
    {
        _tipObj.SetActive(false);

		EngAndroidSDKManager.GetInstance().CallLoginCallback();
    }

	public delegate void AuthClickDelegate( string plat );
}
