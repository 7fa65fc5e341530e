/*
 * LedDesigner is the design-time designer for the lamp control; its SelectionRules returns the
 * base ControlDesigner rules unchanged.
 */
using System.Windows.Forms.Design;

namespace Norlanex.Windows.Controls.Design
{
	public class LedDesigner : ControlDesigner
	{

		public LedDesigner()
		{
		}
		#region Properties
		public override SelectionRules SelectionRules
		{
			get
			{
				return base.SelectionRules;
			}
		}
		#endregion
	}
}
