using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace evrilix.ListLabel11.Design
{
	/// <summary>
	/// File name editor of ListLabel.AutoDesignerFile: the dialog offers project files (list
	/// .lst, label .lbl, card .crd).
	/// </summary>
	public class DesignerFileEditor : FileNameEditor
	{
		/// <summary>
		/// Sets the project file filter.
		/// </summary>
		protected override void InitializeDialog(OpenFileDialog openFileDialog)
		{
			base.InitializeDialog(openFileDialog);
			openFileDialog.Filter = "Projects (*.lst;*.lbl;*.crd)|*.lst;*.lbl;*.crd|List projects (*.lst)|*.lst|Label projects (*.lbl)|*.lbl|Card projects (*.crd)|*.crd|All files (*.*)|*.*";
		}
	}

	/// <summary>
	/// File name editor of ListLabelPreviewControl.FileName: the dialog offers preview files (.ll).
	/// </summary>
	public class DesignerFileEditorPreview : FileNameEditor
	{
		/// <summary>
		/// Sets the preview file filter.
		/// </summary>
		protected override void InitializeDialog(OpenFileDialog openFileDialog)
		{
			base.InitializeDialog(openFileDialog);
			openFileDialog.Filter = "Preview files (*.ll)|*.ll|All files (*.*)|*.*";
		}
	}
}
