// Stand-in for the language framework's language types.
namespace Knight.Core.LanguageMgr
{
	public enum LanguageType { English, Chinese }
}
