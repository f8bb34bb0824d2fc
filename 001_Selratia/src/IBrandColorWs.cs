[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IBrandColorWs")]
public interface IBrandColorWs {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrandColorWs/HelloWorld", ReplyAction="http://tempuri.org/IBrandColorWs/HelloWorldResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Selratia.B2BWebServices.DataContract.Error), Action="http://tempuri.org/IBrandColorWs/HelloWorldErrorFault", Name="Error", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices.DataContract")]
    string HelloWorld();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrandColorWs/GetStandardAll", ReplyAction="http://tempuri.org/IBrandColorWs/GetStandardAllResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Selratia.B2BWebServices.DataContract.Error), Action="http://tempuri.org/IBrandColorWs/GetStandardAllErrorFault", Name="Error", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices.DataContract")]
    Selratia.B2BWebServices.Sample[] GetStandardAll(Selratia.B2BWebServices.UserCredentials userCredentials, System.Guid[] fulltoneGuids, Selratia.B2BWebServices.Filter filter, Selratia.B2BWebServices.DynamicFilter dynamicFilter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrandColorWs/GetBrandFolderTree", ReplyAction="http://tempuri.org/IBrandColorWs/GetBrandFolderTreeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Selratia.B2BWebServices.DataContract.Error), Action="http://tempuri.org/IBrandColorWs/GetBrandFolderTreeErrorFault", Name="Error", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices.DataContract")]
    Selratia.B2BWebServices.DataContract.BrandFolder[] GetBrandFolderTree(Selratia.B2BWebServices.UserCredentials userCredentials, Selratia.B2BWebServices.Filter filter, Selratia.B2BWebServices.DynamicFilter dynamicFilter, System.Guid parentFolder, int depth);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrandColorWs/GetStandardFolderTree", ReplyAction="http://tempuri.org/IBrandColorWs/GetStandardFolderTreeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Selratia.B2BWebServices.DataContract.Error), Action="http://tempuri.org/IBrandColorWs/GetStandardFolderTreeErrorFault", Name="Error", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices.DataContract")]
    Selratia.B2BWebServices.DataContract.StandardFolder[] GetStandardFolderTree(Selratia.B2BWebServices.UserCredentials userCredentials, Selratia.B2BWebServices.Filter filter, Selratia.B2BWebServices.DynamicFilter dynamicFilter, System.Guid parentFolder, int depth);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrandColorWs/DownloadImage", ReplyAction="http://tempuri.org/IBrandColorWs/DownloadImageResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Selratia.B2BWebServices.DataContract.Error), Action="http://tempuri.org/IBrandColorWs/DownloadImageErrorFault", Name="Error", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices.DataContract")]
    System.IO.Stream DownloadImage(string guid);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBrandColorWs/GetStandardFilterDefinition", ReplyAction="http://tempuri.org/IBrandColorWs/GetStandardFilterDefinitionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Selratia.B2BWebServices.DataContract.Error), Action="http://tempuri.org/IBrandColorWs/GetStandardFilterDefinitionErrorFault", Name="Error", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices.DataContract")]
    Selratia.B2BWebServices.StandardFilterDefinition GetStandardFilterDefinition(Selratia.B2BWebServices.UserCredentials userCredentials);
}
