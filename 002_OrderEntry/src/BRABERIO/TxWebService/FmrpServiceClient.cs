namespace BRABERIO.TxWebService {
	using System.ServiceModel;
	
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	public class FmrpServiceClient : System.ServiceModel.ClientBase<BRABERIO.TxWebService.FmrpSoap>, BRABERIO.TxWebService.FmrpSoap {
		
		public FmrpServiceClient() {
		}
		
		public FmrpServiceClient(string endpointConfigurationName) : 
				base(endpointConfigurationName) {
		}
		
		public FmrpServiceClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
		}
		
		public FmrpServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
		}
		
		public FmrpServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(binding, remoteAddress) {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		BRABERIO.TxWebService.FmrpExecuteResponse BRABERIO.TxWebService.FmrpSoap.FmrpExecute(BRABERIO.TxWebService.FmrpExecuteRequest request) {
			return base.Channel.FmrpExecute(request);
		}
		
		public string FmrpExecute() {
			BRABERIO.TxWebService.FmrpExecuteRequest inValue = new BRABERIO.TxWebService.FmrpExecuteRequest();
			inValue.Body = new BRABERIO.TxWebService.FmrpExecuteBody();
			BRABERIO.TxWebService.FmrpExecuteResponse retVal = ((BRABERIO.TxWebService.FmrpSoap)(this)).FmrpExecute(inValue);
			return retVal.Body.FmrpExecuteResult;
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		BRABERIO.TxWebService.FmrpQueryResponse BRABERIO.TxWebService.FmrpSoap.Fmrpabc(BRABERIO.TxWebService.FmrpQueryRequest request) {
			return base.Channel.Fmrpabc(request);
		}
		
		public string FmrpQuery() {
			BRABERIO.TxWebService.FmrpQueryRequest inValue = new BRABERIO.TxWebService.FmrpQueryRequest();
			inValue.Body = new BRABERIO.TxWebService.FmrpQueryBody();
			BRABERIO.TxWebService.FmrpQueryResponse retVal = ((BRABERIO.TxWebService.FmrpSoap)(this)).Fmrpabc(inValue);
			return retVal.Body.FmrpabcResult;
		}
	}
}
