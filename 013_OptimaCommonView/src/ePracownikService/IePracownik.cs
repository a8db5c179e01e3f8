namespace Optima.Common.View.ePracownikService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ePracownikService.IePracownik")]
    public interface IePracownik {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IePracownik/ZapiszDaneTekstowe", ReplyAction="http://tempuri.org/IePracownik/ZapiszDaneTekstoweResponse")]
        string ZapiszDaneTekstowe(string xml, bool czyPelna);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IePracownik/ZapiszPaczkeTekstowa", ReplyAction="http://tempuri.org/IePracownik/ZapiszPaczkeTekstowaResponse")]
        string ZapiszPaczkeTekstowa(string xml, string typ);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IePracownik/ZapiszDaneBinarne", ReplyAction="http://tempuri.org/IePracownik/ZapiszDaneBinarneResponse")]
        string ZapiszDaneBinarne(string xml, bool czyPelna);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IePracownik/AktualizujBaze", ReplyAction="http://tempuri.org/IePracownik/AktualizujBazeResponse")]
        Optima.Common.View.ePracownikService.PlikStruktury AktualizujBaze(string hashWymiany, string wersjaOptima, int wersjaStrukturyEP, bool synchronizacjaDanychBinarnych);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IePracownik/SprawdzWersjeBazy", ReplyAction="http://tempuri.org/IePracownik/SprawdzWersjeBazyResponse")]
        bool SprawdzWersjeBazy(string hashWymiany, string wersjaOptima, int wersjaStrukturyEP);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IePracownik/AktualizujBazeXl", ReplyAction="http://tempuri.org/IePracownik/AktualizujBazeXlResponse")]
        Optima.Common.View.ePracownikService.PlikStruktury AktualizujBazeXl(string hashWymiany, string wersjaXl, int wersjaStruktury);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IePracownik/SprawdzWersjeBazyXl", ReplyAction="http://tempuri.org/IePracownik/SprawdzWersjeBazyXlResponse")]
        bool SprawdzWersjeBazyXl(string hashWymiany, string wersjaXl, int wersjaStruktury);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IePracownik/CzyPierwszaSynchronizacja", ReplyAction="http://tempuri.org/IePracownik/CzyPierwszaSynchronizacjaResponse")]
        bool CzyPierwszaSynchronizacja(string hashWymiany, bool typDanych);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IePracownik/SpeedTest_Start", ReplyAction="http://tempuri.org/IePracownik/SpeedTest_StartResponse")]
        void SpeedTest_Start(string ipAdres);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IePracownik/SpeedTest_Stop", ReplyAction="http://tempuri.org/IePracownik/SpeedTest_StopResponse")]
        void SpeedTest_Stop(string ipAdres, System.DateTime startTs, byte[] dane);
    }
}
