/*
 * Catalogs shared by the product's libraries (the LibraryResources assembly). Render names the
 * output format of a report by ERenderingFormat; each member's name is the format name the report
 * processor knows.
 */
namespace LibraryResources.Catalogos
{
	public enum ERenderingFormat
	{
		PDF,
		XPS
	}
}
