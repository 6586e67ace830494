namespace BRABERIO.TxWebService {
	// The message contracts of the FmrpSoap service (document/literal, namespace http://tempuri.org/):
	// the part of the generated service reference that FmrpServiceClient and FmrpSoap use.
	
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class FmrpExecuteRequest {
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="FmrpExecute", Namespace="http://tempuri.org/", Order=0)]
		public BRABERIO.TxWebService.FmrpExecuteBody Body;
		
		public FmrpExecuteRequest() {
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute()]
	public partial class FmrpExecuteBody {
		
		public FmrpExecuteBody() {
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class FmrpExecuteResponse {
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="FmrpExecuteResponse", Namespace="http://tempuri.org/", Order=0)]
		public BRABERIO.TxWebService.FmrpExecuteResponseBody Body;
		
		public FmrpExecuteResponse() {
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	public partial class FmrpExecuteResponseBody {
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string FmrpExecuteResult;
		
		public FmrpExecuteResponseBody() {
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class FmrpQueryRequest {
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="Fmrpabc", Namespace="http://tempuri.org/", Order=0)]
		public BRABERIO.TxWebService.FmrpQueryBody Body;
		
		public FmrpQueryRequest() {
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute()]
	public partial class FmrpQueryBody {
		
		public FmrpQueryBody() {
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class FmrpQueryResponse {
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="FmrpabcResponse", Namespace="http://tempuri.org/", Order=0)]
		public BRABERIO.TxWebService.FmrpQueryResponseBody Body;
		
		public FmrpQueryResponse() {
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	public partial class FmrpQueryResponseBody {
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string FmrpabcResult;
		
		public FmrpQueryResponseBody() {
		}
	}
}
