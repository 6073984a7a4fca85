#pragma warning disable 1591

namespace PersonalAreaNetwork.cn.com.webxml.www {
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void getRegionCountryCompletedEventHandler(object sender, getRegionCountryCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void getRegionDatasetCompletedEventHandler(object sender, getRegionDatasetCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void getRegionProvinceCompletedEventHandler(object sender, getRegionProvinceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void getSupportCityDatasetCompletedEventHandler(object sender, getSupportCityDatasetCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void getSupportCityStringCompletedEventHandler(object sender, getSupportCityStringCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void getWeatherCompletedEventHandler(object sender, getWeatherCompletedEventArgs e);
}

#pragma warning restore 1591
