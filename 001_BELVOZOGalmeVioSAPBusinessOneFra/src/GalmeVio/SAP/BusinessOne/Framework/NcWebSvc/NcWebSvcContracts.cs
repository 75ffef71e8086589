namespace GalmeVio.SAP.BusinessOne.Framework.NcWebSvc {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddTicketReturn", Namespace="http://schemas.datacontract.org/2004/07/GalmeVio.RenviTia.ClientWebservice")]
    public partial class AddTicketReturn : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Content { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Error { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Success { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateTransferReturn", Namespace="http://schemas.datacontract.org/2004/07/GalmeVio.RenviTia.ClientWebservice")]
    public partial class CreateTransferReturn : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Error { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Success { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RegisterVorgangReturn", Namespace="http://schemas.datacontract.org/2004/07/GalmeVio.RenviTia.ClientWebservice")]
    public partial class RegisterVorgangReturn : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Error { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Success { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Transaction", Namespace="http://schemas.datacontract.org/2004/07/GalmeVio.RenviTia.ClientWebservice")]
    public partial class Transaction : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Inquirer", Namespace="http://schemas.datacontract.org/2004/07/GalmeVio.RenviTia.ClientWebservice")]
    public partial class Inquirer : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Salutation { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TelNumber { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddTicketAttachment", Namespace="http://schemas.datacontract.org/2004/07/GalmeVio.RenviTia.ClientWebservice")]
    public partial class AddTicketAttachment : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Content { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ClientWebserviceClient : System.ServiceModel.ClientBase<GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.IClientWebservice>, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.IClientWebservice {
        
        public ClientWebserviceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketReturn AddTicket(string licenseNo, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.TicketType ticketType, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Transaction transaction, string subject, string message, string ticketID, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Inquirer inquirer, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketAttachment[] attachment) {
            return base.Channel.AddTicket(licenseNo, ticketType, transaction, subject, message, ticketID, inquirer, attachment);
        }
        
        public System.Threading.Tasks.Task<GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketReturn> AddTicketAsync(string licenseNo, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.TicketType ticketType, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Transaction transaction, string subject, string message, string ticketID, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Inquirer inquirer, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketAttachment[] attachment) {
            return base.Channel.AddTicketAsync(licenseNo, ticketType, transaction, subject, message, ticketID, inquirer, attachment);
        }
        
        public GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketReturn AddFollowUpTicket(string email, string contactID, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.FollowUpTicketType followUpTicketType, string subject, string message, string followUpLevel, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Inquirer inquirer) {
            return base.Channel.AddFollowUpTicket(email, contactID, followUpTicketType, subject, message, followUpLevel, inquirer);
        }
        
        public System.Threading.Tasks.Task<GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.AddTicketReturn> AddFollowUpTicketAsync(string email, string contactID, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.FollowUpTicketType followUpTicketType, string subject, string message, string followUpLevel, GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.Inquirer inquirer) {
            return base.Channel.AddFollowUpTicketAsync(email, contactID, followUpTicketType, subject, message, followUpLevel, inquirer);
        }
        
        public GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.CreateTransferReturn CreateTransfer(string customerId, string transferType, string source, string target, System.DateTime month, int count) {
            return base.Channel.CreateTransfer(customerId, transferType, source, target, month, count);
        }
        
        public System.Threading.Tasks.Task<GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.CreateTransferReturn> CreateTransferAsync(string customerId, string transferType, string source, string target, System.DateTime month, int count) {
            return base.Channel.CreateTransferAsync(customerId, transferType, source, target, month, count);
        }
        
        public GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.RegisterVorgangReturn RegisterVorgang(string licenseNo, string transactionName, string productNo) {
            return base.Channel.RegisterVorgang(licenseNo, transactionName, productNo);
        }
        
        public System.Threading.Tasks.Task<GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.RegisterVorgangReturn> RegisterVorgangAsync(string licenseNo, string transactionName, string productNo) {
            return base.Channel.RegisterVorgangAsync(licenseNo, transactionName, productNo);
        }
    }
}
