// Stand-in for System.Windows.Forms.DataGridView's IsCurrentCellDirty: Mono's grid never sets it, so
// it stays false and Form1.dataGridView1_CellValidating skips every check. Built only when not on
// Windows (see src/STCFG.csproj), over Mono's own grid, which is reached through the alias MonoForms.
// The cell is dirty once the user has changed the editing control's contents, as on Windows.
extern alias MonoForms;

namespace System.Windows.Forms
{
	public class DataGridView : MonoForms::System.Windows.Forms.DataGridView
	{
		public new bool IsCurrentCellDirty
		{
			get
			{
				IDataGridViewEditingControl control = EditingControl as IDataGridViewEditingControl;
				return IsCurrentCellInEditMode && control != null && control.EditingControlValueChanged;
			}
		}
	}
}
