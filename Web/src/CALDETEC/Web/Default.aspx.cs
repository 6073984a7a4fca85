using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web
{
	/// <summary>
	/// Description résumée de _Default.
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lblScript;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		#region Code généré par le Concepteur Web Form
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN - Designer Web Form est requis pour cet appel.
			//
			InitializeComponent();
			// InitializeComponent must run before base.OnInit so the handlers it attaches,
			// including Page_Load, are in place before Init is raised and the page goes on to
			// Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne pas modifier
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
