using System;
using System.CodeDom.Compiler;
using System.Threading.Tasks;

namespace Optima.Common.Logic.ePracownikService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ePracownikService.ePracownikSoap")]
    public interface ePracownikSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PobierzDane", ReplyAction="*")]
        PobierzDaneResponse PobierzDane(PobierzDaneRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PobierzDane", ReplyAction="*")]
        System.Threading.Tasks.Task<PobierzDaneResponse> PobierzDaneAsync(PobierzDaneRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ZakupOkresPlatny", ReplyAction="*")]
        ZakupOkresPlatnyResponse ZakupOkresPlatny(ZakupOkresPlatnyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ZakupOkresPlatny", ReplyAction="*")]
        System.Threading.Tasks.Task<ZakupOkresPlatnyResponse> ZakupOkresPlatnyAsync(ZakupOkresPlatnyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Rejestruj", ReplyAction="*")]
        RejestrujResponse Rejestruj(RejestrujRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Rejestruj", ReplyAction="*")]
        System.Threading.Tasks.Task<RejestrujResponse> RejestrujAsync(RejestrujRequest request);
    }
}
