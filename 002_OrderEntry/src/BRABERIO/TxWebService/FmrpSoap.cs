using System;
using System.ServiceModel;

namespace BRABERIO.TxWebService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="TxWebService.FmrpSoap")]
    public interface FmrpSoap
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/FmrpExecute", ReplyAction="*")]
        FmrpExecuteResponse FmrpExecute(FmrpExecuteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Fmrpabc", ReplyAction="*")]
        FmrpQueryResponse Fmrpabc(FmrpQueryRequest request);
    }
}
