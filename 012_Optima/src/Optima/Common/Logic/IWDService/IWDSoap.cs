using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Optima.Common.Logic.IWDService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://www.erp-vendor.example/ws/", ConfigurationName = "Optima.Common.Logic.IWDService.IWDSoap")]
    public interface IWDSoap
    {
        [OperationContract(Action = "http://www.erp-vendor.example/ws/CzyWymianaAktywna", ReplyAction = "*")]
        CzyWymianaAktywnaResponse CzyWymianaAktywna(CzyWymianaAktywnaRequest request);

        [OperationContract(Action = "http://www.erp-vendor.example/ws/CzyWymianaAktywna", ReplyAction = "*")]
        Task<CzyWymianaAktywnaResponse> CzyWymianaAktywnaAsync(CzyWymianaAktywnaRequest request);
    }
}
