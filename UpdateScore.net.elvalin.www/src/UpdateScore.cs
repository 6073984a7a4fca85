/*
 * Sends one SOAP call with four values to a fixed web service. Construct the client, then call
 * UpdateGoals, or pair BeginUpdateGoals with EndUpdateGoals. Each call puts the values into an
 * object array in parameter order and passes it to the base class's Invoke methods.
 */
namespace UpdateScore.net.elvalin.www {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UpdateScoreSoap", Namespace="http://elvalin.net/")]
    public class UpdateScore : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public UpdateScore() {
            // Url can be changed after construction, and each call uses whatever value it holds at
            // that moment.
            this.Url = "http://www.elvalin.net/updatescore.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://elvalin.net/UpdateGoals", RequestNamespace="http://elvalin.net/", ResponseNamespace="http://elvalin.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateGoals(int FixtureID, bool GoalFor, int PlayerID, int GoalTime) {
            // The array order must match the wrapped request element's parameter order. The
            // operation returns nothing, so the result is ignored.
            this.Invoke("UpdateGoals", new object[] {
                        FixtureID,
                        GoalFor,
                        PlayerID,
                        GoalTime});
        }
        
        public System.IAsyncResult BeginUpdateGoals(int FixtureID, bool GoalFor, int PlayerID, int GoalTime, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateGoals", new object[] {
                        FixtureID,
                        GoalFor,
                        PlayerID,
                        GoalTime}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult that BeginUpdateGoals returned. Server faults are thrown here,
        /// not from Begin.
        /// </summary>
        public void EndUpdateGoals(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
}
