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
				SelectionRules rules = base.SelectionRules;
				return rules;
			}
		}
		#endregion
	}
}
