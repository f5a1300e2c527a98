/*
 * Supported languages; with no explicit values, Default is 0 and Ja is 9.
 */
namespace Eltanix
{
	public enum Language
    {
		Default,
        En,
		Fr,
		It,
		Ru,
		Tr,
		Es,
		Pt,
		Ko,
		Ja

    }
}
