namespace GalmeVio.SAP.BusinessOne.Framework.NcWebSvc {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FollowUpTicketType", Namespace="http://schemas.datacontract.org/2004/07/GalmeVio.RenviTia.ClientWebservice")]
    public enum FollowUpTicketType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProductAdvice = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sales = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TechnicalAdvice = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CustomerRequest = 5,
    }
}


namespace GalmeVio.SAP.BusinessOne.Framework.NcWebSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tickets.example/client/v1", ConfigurationName="NcWebSvc.IClientWebservice")]
    public interface IClientWebservice {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tickets.example/client/v1/IClientWebservice/AddTicket", ReplyAction="http://tickets.example/client/v1/IClientWebservice/AddTicketResponse")]
        GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketReturn AddTicket(string licenseNo, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.TicketType ticketType, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Transaction transaction, string subject, string message, string ticketID, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Inquirer inquirer, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketAttachment[] attachment);

        [System.ServiceModel.OperationContractAttribute(Action="http://tickets.example/client/v1/IClientWebservice/AddTicket", ReplyAction="http://tickets.example/client/v1/IClientWebservice/AddTicketResponse")]
        System.Threading.Tasks.Task<GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketReturn> AddTicketAsync(string licenseNo, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.TicketType ticketType, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Transaction transaction, string subject, string message, string ticketID, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Inquirer inquirer, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketAttachment[] attachment);

        [System.ServiceModel.OperationContractAttribute(Action="http://tickets.example/client/v1/IClientWebservice/AddFollowUpTicket", ReplyAction="http://tickets.example/client/v1/IClientWebservice/AddFollowUpTicketResponse")]
        GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketReturn AddFollowUpTicket(string email, string contactID, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.FollowUpTicketType followUpTicketType, string subject, string message, string followUpLevel, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Inquirer inquirer);

        [System.ServiceModel.OperationContractAttribute(Action="http://tickets.example/client/v1/IClientWebservice/AddFollowUpTicket", ReplyAction="http://tickets.example/client/v1/IClientWebservice/AddFollowUpTicketResponse")]
        System.Threading.Tasks.Task<GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketReturn> AddFollowUpTicketAsync(string email, string contactID, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.FollowUpTicketType followUpTicketType, string subject, string message, string followUpLevel, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Inquirer inquirer);

        [System.ServiceModel.OperationContractAttribute(Action="http://tickets.example/client/v1/IClientWebservice/CreateTransfer", ReplyAction="http://tickets.example/client/v1/IClientWebservice/CreateTransferResponse")]
        GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.CreateTransferReturn CreateTransfer(string customerId, string transferType, string source, string target, System.DateTime month, int count);

        [System.ServiceModel.OperationContractAttribute(Action="http://tickets.example/client/v1/IClientWebservice/CreateTransfer", ReplyAction="http://tickets.example/client/v1/IClientWebservice/CreateTransferResponse")]
        System.Threading.Tasks.Task<GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.CreateTransferReturn> CreateTransferAsync(string customerId, string transferType, string source, string target, System.DateTime month, int count);

        [System.ServiceModel.OperationContractAttribute(Action="http://tickets.example/client/v1/IClientWebservice/RegisterVorgang", ReplyAction="http://tickets.example/client/v1/IClientWebservice/RegisterVorgangResponse")]
        GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.RegisterVorgangReturn RegisterVorgang(string licenseNo, string transactionName, string productNo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tickets.example/client/v1/IClientWebservice/RegisterVorgang", ReplyAction="http://tickets.example/client/v1/IClientWebservice/RegisterVorgangResponse")]
        System.Threading.Tasks.Task<GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.RegisterVorgangReturn> RegisterVorgangAsync(string licenseNo, string transactionName, string productNo);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TicketType", Namespace="http://schemas.datacontract.org/2004/07/GalmeVio.RenviTia.ClientWebservice" +
        "")]
    public enum TicketType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sales = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Improvement = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Accounting = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RenviTiaCloud = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RenviTiaError = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpgradeSubscriber = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpgradeBuyer = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComSuiteFehler = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComSuiteBeratung = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComSuiteLizenzanpassung = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComSuiteBuchhaltung = 42,
    }
}
