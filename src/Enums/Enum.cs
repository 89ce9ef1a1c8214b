/*
 * Defines menu item kinds and two language enums whose shared numeric values pair each display
 * name with its culture code.
 */
namespace TeltaRel.Enums
{
    public enum MenuItemTemplate
    {
        Iframe = 0,
        Logout = 1,
		Language = 2
    }
	public enum LanguageEnum
	{
		English = 1,
		Español = 2,
		Français = 3,
		Português = 4,
		Italiano = 6,
		中文 = 10
	}

	public enum LanguageCultureEnum
	{
		en = 1,
		es = 2,
		fr = 3,
		pt = 4,
		it = 6,
		zh = 10
	}
}
