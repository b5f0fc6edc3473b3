/*
 * Switches the game between English and simplified Chinese from one button. OnEnable copies the
 * manager's current language into _temLanguageType and shows the matching logo. Each
 * ChangeTemLanguage call sets the manager to the other language, updates the local copy and
 * reloads the logo. Any other language value leaves both the setting and the icon as they are.
 */
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// 说明：多语言切换界面
/// </summary>

public class LanguageChange : MonoBehaviour 
{
    //临时记录当前多语言类型
    private Knight.Core.LanguageMgr.LanguageType _temLanguageType;
	#region 语言切换变量定义
	public Text _txtBtnLanguage;
	private const string  LANGUGE_BTN_TXT_ENGLISH="English";
	private const string  LANGUGE_BTN_TXT_CHINESE="简体中文";

	/// <summary>
	/// Sprite paths passed to UITools.LoadSprite for the logo icon.
	/// </summary>
	private const string PATH_LANGUAGE_ICON_ENGLISH = "UISprit/logo_en";
	private const string PATH_LANGUAGE_ICON_CHINESE = "UISprit/logo_cn";
	public Image LangiageIcon;
	#endregion
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void OnEnable()
    {
        // Takes the manager's current language each time the panel opens, so the toggle and the
        // icon start from the real setting.
        _temLanguageType = LanguageManager.Instance.CurLanguageType; 
        ShowCurLanguageSetting();
        
    }
    /// <summary>
    /// 显示当前选择的语言设置
    /// </summary>
    private void ShowCurLanguageSetting()
    {
		switch (_temLanguageType)
        {
            //英文
            case Knight.Core.LanguageMgr.LanguageType.English:
				LangiageIcon.sprite =UITools.LoadSprite (PATH_LANGUAGE_ICON_ENGLISH);
                break;
            //简体中文
            case Knight.Core.LanguageMgr.LanguageType.Chinese:
				LangiageIcon.sprite =UITools.LoadSprite (PATH_LANGUAGE_ICON_CHINESE);
                break;
        }        
    }
    /// <summary>
    /// 设置缓存中语言设置
    /// </summary>
    public void ChangeTemLanguage()
    {
        // The manager is changed first and the local copy second, so the logo shown matches the
        // language just applied.
        switch (_temLanguageType)
        {
            case Knight.Core.LanguageMgr.LanguageType.Chinese:
                LanguageManager.Instance.ChangeLanguageType(Knight.Core.LanguageMgr.LanguageType.English);
				_temLanguageType = Knight.Core.LanguageMgr.LanguageType.English;
				ShowCurLanguageSetting();
                break;
            case Knight.Core.LanguageMgr.LanguageType.English:
                LanguageManager.Instance.ChangeLanguageType(Knight.Core.LanguageMgr.LanguageType.Chinese);
                _temLanguageType = Knight.Core.LanguageMgr.LanguageType.Chinese;
				ShowCurLanguageSetting();
                
                break;
        }
        


    }
}
