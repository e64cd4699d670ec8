/// <summary>
/// Anchor for the toolbox bitmap lookup. ToolboxBitmap prefixes the resource name with this
/// type's namespace; the class lives in the global namespace, so the name given in the
/// attribute ("listlabel11.ListLabel.bmp" or "listlabel11unicode.ListLabel.bmp") is used as it
/// stands.
/// </summary>
internal class resfinder
{
}
