[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class BrandColorWsClient : System.ServiceModel.ClientBase<IBrandColorWs>, IBrandColorWs {
    
    public BrandColorWsClient() {
    }
    
    public BrandColorWsClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public BrandColorWsClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public BrandColorWsClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public BrandColorWsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public string HelloWorld() {
        return base.Channel.HelloWorld();
    }
    
    public Selratia.B2BWebServices.Sample[] GetStandardAll(Selratia.B2BWebServices.UserCredentials userCredentials, System.Guid[] fulltoneGuids, Selratia.B2BWebServices.Filter filter, Selratia.B2BWebServices.DynamicFilter dynamicFilter) {
        return base.Channel.GetStandardAll(userCredentials, fulltoneGuids, filter, dynamicFilter);
    }
    
    public Selratia.B2BWebServices.DataContract.BrandFolder[] GetBrandFolderTree(Selratia.B2BWebServices.UserCredentials userCredentials, Selratia.B2BWebServices.Filter filter, Selratia.B2BWebServices.DynamicFilter dynamicFilter, System.Guid parentFolder, int depth) {
        return base.Channel.GetBrandFolderTree(userCredentials, filter, dynamicFilter, parentFolder, depth);
    }
    
    public Selratia.B2BWebServices.DataContract.StandardFolder[] GetStandardFolderTree(Selratia.B2BWebServices.UserCredentials userCredentials, Selratia.B2BWebServices.Filter filter, Selratia.B2BWebServices.DynamicFilter dynamicFilter, System.Guid parentFolder, int depth) {
        return base.Channel.GetStandardFolderTree(userCredentials, filter, dynamicFilter, parentFolder, depth);
    }
    
    public System.IO.Stream DownloadImage(string guid) {
        return base.Channel.DownloadImage(guid);
    }
    
    public Selratia.B2BWebServices.StandardFilterDefinition GetStandardFilterDefinition(Selratia.B2BWebServices.UserCredentials userCredentials) {
        return base.Channel.GetStandardFilterDefinition(userCredentials);
    }
}
