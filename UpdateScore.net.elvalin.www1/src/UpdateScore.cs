/*
 * Client proxy for a SOAP service that records a goal scorer for a fixture. Callers send the four
 * values synchronously through AddScorer, or asynchronously by pairing BeginUpdateScore with
 * EndUpdateScore. Both paths build the same request.
 */
namespace UpdateScore.net.elvalin.www1 {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UpdateScoreSoap", Namespace="http://elvalin.net/")]
    public class UpdateScore : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public UpdateScore() {
            // Callers can reassign Url before any call to reach a different server.
            this.Url = "http://www.elvalin.example/updatescore.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://elvalin.net/UpdateScore", RequestElementName="UpdateScore", ResponseElementName="UpdateScoreResponse", RequestNamespace="http://elvalin.net/", ResponseNamespace="http://elvalin.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddScorer(int FixtureID, bool GoalFor, int PlayerID, int GoalTime) {
            // Invoke finds the proxy method named "AddScorer" and reads its SOAP attribute to
            // build the wrapped request, so these values must follow the parameter order.
            this.Invoke("AddScorer", new object[] {
                        FixtureID,
                        GoalFor,
                        PlayerID,
                        GoalTime});
        }
        
        public System.IAsyncResult BeginUpdateScore(int FixtureID, bool GoalFor, int PlayerID, int GoalTime, System.AsyncCallback callback, object asyncState) {
            // Reuses the "AddScorer" method description, so this sends the same request as the
            // synchronous call.
            return this.BeginInvoke("AddScorer", new object[] {
                        FixtureID,
                        GoalFor,
                        PlayerID,
                        GoalTime}, callback, asyncState);
        }
        
        public void EndUpdateScore(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows any SOAP fault. The call returns no value.
            this.EndInvoke(asyncResult);
        }
    }
}
