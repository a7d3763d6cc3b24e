//------------------------------------------------------------------------------
// The proxy of the ParkWebService web service (Web Reference style: SOAP 1.1,
// namespace http://tempuri.org/, document/literal wrapped). The service's address
// comes from the environment variable PARK_SERVICE_URL.
//------------------------------------------------------------------------------
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Park.Droid.ParkWebService
{
    [WebServiceBinding(Name = "ParkWebServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class ParkWebService : SoapHttpClientProtocol
    {
        private const string Ns = "http://tempuri.org/";
        private const string DefaultUrl = "http://127.0.0.1:8090/ParkWebService.asmx";

        public ParkWebService()
        {
            string url = Environment.GetEnvironmentVariable("PARK_SERVICE_URL");
            this.Url = string.IsNullOrEmpty(url) ? DefaultUrl : url;
        }

        [SoapDocumentMethod("http://tempuri.org/SendMessage", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string SendMessage(string phone, string code) { return (string)this.Invoke("SendMessage", new object[] { phone, code })[0]; }
        public void SendMessageAsync(string phone, string code) { this.InvokeAsync("SendMessage", new object[] { phone, code }, a => this.SendMessageCompleted?.Invoke(this, new SendMessageCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event SendMessageCompletedEventHandler SendMessageCompleted;

        [SoapDocumentMethod("http://tempuri.org/RegisterUser", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string RegisterUser(string mobile, int type) { return (string)this.Invoke("RegisterUser", new object[] { mobile, type })[0]; }
        public void RegisterUserAsync(string mobile, int type) { this.InvokeAsync("RegisterUser", new object[] { mobile, type }, a => this.RegisterUserCompleted?.Invoke(this, new RegisterUserCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event RegisterUserCompletedEventHandler RegisterUserCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetUserInfo", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetUserInfo(string phone) { return (string)this.Invoke("GetUserInfo", new object[] { phone })[0]; }
        public void GetUserInfoAsync(string phone) { this.InvokeAsync("GetUserInfo", new object[] { phone }, a => this.GetUserInfoCompleted?.Invoke(this, new GetUserInfoCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetUserInfoCompletedEventHandler GetUserInfoCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetUserInfoByID", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetUserInfoByID(int uid) { return (string)this.Invoke("GetUserInfoByID", new object[] { uid })[0]; }
        public void GetUserInfoByIDAsync(int uid) { this.InvokeAsync("GetUserInfoByID", new object[] { uid }, a => this.GetUserInfoByIDCompleted?.Invoke(this, new GetUserInfoByIDCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetUserInfoByIDCompletedEventHandler GetUserInfoByIDCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetUserBalance", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public decimal GetUserBalance(int uid) { return (decimal)this.Invoke("GetUserBalance", new object[] { uid })[0]; }
        public void GetUserBalanceAsync(int uid) { this.InvokeAsync("GetUserBalance", new object[] { uid }, a => this.GetUserBalanceCompleted?.Invoke(this, new GetUserBalanceCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetUserBalanceCompletedEventHandler GetUserBalanceCompleted;

        [SoapDocumentMethod("http://tempuri.org/UpdateUserProvince", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string UpdateUserProvince(int uid, string province, string city, string district) { return (string)this.Invoke("UpdateUserProvince", new object[] { uid, province, city, district })[0]; }
        public void UpdateUserProvinceAsync(int uid, string province, string city, string district) { this.InvokeAsync("UpdateUserProvince", new object[] { uid, province, city, district }, a => this.UpdateUserProvinceCompleted?.Invoke(this, new UpdateUserProvinceCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event UpdateUserProvinceCompletedEventHandler UpdateUserProvinceCompleted;

        [SoapDocumentMethod("http://tempuri.org/UpdateUserNameAndGender", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string UpdateUserNameAndGender(int uid, string uname, string gender) { return (string)this.Invoke("UpdateUserNameAndGender", new object[] { uid, uname, gender })[0]; }
        public void UpdateUserNameAndGenderAsync(int uid, string uname, string gender) { this.InvokeAsync("UpdateUserNameAndGender", new object[] { uid, uname, gender }, a => this.UpdateUserNameAndGenderCompleted?.Invoke(this, new UpdateUserNameAndGenderCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event UpdateUserNameAndGenderCompletedEventHandler UpdateUserNameAndGenderCompleted;

        [SoapDocumentMethod("http://tempuri.org/UdatePhone", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string UdatePhone(int uid, string phone) { return (string)this.Invoke("UdatePhone", new object[] { uid, phone })[0]; }
        public void UdatePhoneAsync(int uid, string phone) { this.InvokeAsync("UdatePhone", new object[] { uid, phone }, a => this.UdatePhoneCompleted?.Invoke(this, new UdatePhoneCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event UdatePhoneCompletedEventHandler UdatePhoneCompleted;

        [SoapDocumentMethod("http://tempuri.org/AddUserPayLog", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string AddUserPayLog(string phone, decimal money, int orderid, string mobile, string type, decimal pushmoney, decimal allmoney, string paytype) { return (string)this.Invoke("AddUserPayLog", new object[] { phone, money, orderid, mobile, type, pushmoney, allmoney, paytype })[0]; }
        public void AddUserPayLogAsync(string phone, decimal money, int orderid, string mobile, string type, decimal pushmoney, decimal allmoney, string paytype) { this.InvokeAsync("AddUserPayLog", new object[] { phone, money, orderid, mobile, type, pushmoney, allmoney, paytype }, a => this.AddUserPayLogCompleted?.Invoke(this, new AddUserPayLogCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event AddUserPayLogCompletedEventHandler AddUserPayLogCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetConfigValueByType", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetConfigValueByType(string type) { return (string)this.Invoke("GetConfigValueByType", new object[] { type })[0]; }
        public void GetConfigValueByTypeAsync(string type) { this.InvokeAsync("GetConfigValueByType", new object[] { type }, a => this.GetConfigValueByTypeCompleted?.Invoke(this, new GetConfigValueByTypeCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetConfigValueByTypeCompletedEventHandler GetConfigValueByTypeCompleted;

        [SoapDocumentMethod("http://tempuri.org/AddCar", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string AddCar(int uid, string mobile, string cartype, string color, string licence, int isdefault, string linkperson, byte[] photo) { return (string)this.Invoke("AddCar", new object[] { uid, mobile, cartype, color, licence, isdefault, linkperson, photo })[0]; }
        public void AddCarAsync(int uid, string mobile, string cartype, string color, string licence, int isdefault, string linkperson, byte[] photo) { this.InvokeAsync("AddCar", new object[] { uid, mobile, cartype, color, licence, isdefault, linkperson, photo }, a => this.AddCarCompleted?.Invoke(this, new AddCarCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event AddCarCompletedEventHandler AddCarCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetCarListStr", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetCarListStr(int uid) { return (string)this.Invoke("GetCarListStr", new object[] { uid })[0]; }
        public void GetCarListStrAsync(int uid) { this.InvokeAsync("GetCarListStr", new object[] { uid }, a => this.GetCarListStrCompleted?.Invoke(this, new GetCarListStrCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetCarListStrCompletedEventHandler GetCarListStrCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetCarCount", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetCarCount(int uid) { return (string)this.Invoke("GetCarCount", new object[] { uid })[0]; }
        public void GetCarCountAsync(int uid) { this.InvokeAsync("GetCarCount", new object[] { uid }, a => this.GetCarCountCompleted?.Invoke(this, new GetCarCountCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetCarCountCompletedEventHandler GetCarCountCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetCarInfo", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetCarInfo(int carid) { return (string)this.Invoke("GetCarInfo", new object[] { carid })[0]; }
        public void GetCarInfoAsync(int carid) { this.InvokeAsync("GetCarInfo", new object[] { carid }, a => this.GetCarInfoCompleted?.Invoke(this, new GetCarInfoCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetCarInfoCompletedEventHandler GetCarInfoCompleted;

        [SoapDocumentMethod("http://tempuri.org/DeleteCarByID", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string DeleteCarByID(int carid) { return (string)this.Invoke("DeleteCarByID", new object[] { carid })[0]; }
        public void DeleteCarByIDAsync(int carid) { this.InvokeAsync("DeleteCarByID", new object[] { carid }, a => this.DeleteCarByIDCompleted?.Invoke(this, new DeleteCarByIDCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event DeleteCarByIDCompletedEventHandler DeleteCarByIDCompleted;

        [SoapDocumentMethod("http://tempuri.org/AddPark1", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string AddPark1(int uid, string mobile, int carid, string plate, decimal transferPrice, string address, decimal lat, decimal lng, string leavetime, string note, decimal price, decimal hour, string linkperson, int addday, string province, string city, string area, string type, int flag) { return (string)this.Invoke("AddPark1", new object[] { uid, mobile, carid, plate, transferPrice, address, lat, lng, leavetime, note, price, hour, linkperson, addday, province, city, area, type, flag })[0]; }
        public void AddPark1Async(int uid, string mobile, int carid, string plate, decimal transferPrice, string address, decimal lat, decimal lng, string leavetime, string note, decimal price, decimal hour, string linkperson, int addday, string province, string city, string area, string type, int flag) { this.InvokeAsync("AddPark1", new object[] { uid, mobile, carid, plate, transferPrice, address, lat, lng, leavetime, note, price, hour, linkperson, addday, province, city, area, type, flag }, a => this.AddPark1Completed?.Invoke(this, new AddPark1CompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event AddPark1CompletedEventHandler AddPark1Completed;

        [SoapDocumentMethod("http://tempuri.org/GetParkInfo", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetParkInfo(int parkid) { return (string)this.Invoke("GetParkInfo", new object[] { parkid })[0]; }
        public void GetParkInfoAsync(int parkid) { this.InvokeAsync("GetParkInfo", new object[] { parkid }, a => this.GetParkInfoCompleted?.Invoke(this, new GetParkInfoCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetParkInfoCompletedEventHandler GetParkInfoCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetParkingParkList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetParkingParkList(int uid) { return (string)this.Invoke("GetParkingParkList", new object[] { uid })[0]; }
        public void GetParkingParkListAsync(int uid) { this.InvokeAsync("GetParkingParkList", new object[] { uid }, a => this.GetParkingParkListCompleted?.Invoke(this, new GetParkingParkListCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetParkingParkListCompletedEventHandler GetParkingParkListCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetHistoryParkList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetHistoryParkList(int uid) { return (string)this.Invoke("GetHistoryParkList", new object[] { uid })[0]; }
        public void GetHistoryParkListAsync(int uid) { this.InvokeAsync("GetHistoryParkList", new object[] { uid }, a => this.GetHistoryParkListCompleted?.Invoke(this, new GetHistoryParkListCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetHistoryParkListCompletedEventHandler GetHistoryParkListCompleted;

        [SoapDocumentMethod("http://tempuri.org/CanelPark", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string CanelPark(int parkid) { return (string)this.Invoke("CanelPark", new object[] { parkid })[0]; }
        public void CanelParkAsync(int parkid) { this.InvokeAsync("CanelPark", new object[] { parkid }, a => this.CanelParkCompleted?.Invoke(this, new CanelParkCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event CanelParkCompletedEventHandler CanelParkCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetParkListByTimeAndArea", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetParkListByTimeAndArea(int beformin, int min, string mypoint, string city, int fanwei) { return (string)this.Invoke("GetParkListByTimeAndArea", new object[] { beformin, min, mypoint, city, fanwei })[0]; }
        public void GetParkListByTimeAndAreaAsync(int beformin, int min, string mypoint, string city, int fanwei) { this.InvokeAsync("GetParkListByTimeAndArea", new object[] { beformin, min, mypoint, city, fanwei }, a => this.GetParkListByTimeAndAreaCompleted?.Invoke(this, new GetParkListByTimeAndAreaCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetParkListByTimeAndAreaCompletedEventHandler GetParkListByTimeAndAreaCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetDepotUserByAreaAndLoction", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetDepotUserByAreaAndLoction(string mypoint, string city) { return (string)this.Invoke("GetDepotUserByAreaAndLoction", new object[] { mypoint, city })[0]; }
        public void GetDepotUserByAreaAndLoctionAsync(string mypoint, string city) { this.InvokeAsync("GetDepotUserByAreaAndLoction", new object[] { mypoint, city }, a => this.GetDepotUserByAreaAndLoctionCompleted?.Invoke(this, new GetDepotUserByAreaAndLoctionCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetDepotUserByAreaAndLoctionCompletedEventHandler GetDepotUserByAreaAndLoctionCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetDepoUserInfo", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetDepoUserInfo(int id) { return (string)this.Invoke("GetDepoUserInfo", new object[] { id })[0]; }
        public void GetDepoUserInfoAsync(int id) { this.InvokeAsync("GetDepoUserInfo", new object[] { id }, a => this.GetDepoUserInfoCompleted?.Invoke(this, new GetDepoUserInfoCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetDepoUserInfoCompletedEventHandler GetDepoUserInfoCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetHotParkAddList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetHotParkAddList(string city) { return (string)this.Invoke("GetHotParkAddList", new object[] { city })[0]; }
        public void GetHotParkAddListAsync(string city) { this.InvokeAsync("GetHotParkAddList", new object[] { city }, a => this.GetHotParkAddListCompleted?.Invoke(this, new GetHotParkAddListCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetHotParkAddListCompletedEventHandler GetHotParkAddListCompleted;

        [SoapDocumentMethod("http://tempuri.org/AddOrderByPark", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string AddOrderByPark(int parkid, int uid, string mobile, string arrivetime, int carid, string carno, string linkperson) { return (string)this.Invoke("AddOrderByPark", new object[] { parkid, uid, mobile, arrivetime, carid, carno, linkperson })[0]; }
        public void AddOrderByParkAsync(int parkid, int uid, string mobile, string arrivetime, int carid, string carno, string linkperson) { this.InvokeAsync("AddOrderByPark", new object[] { parkid, uid, mobile, arrivetime, carid, carno, linkperson }, a => this.AddOrderByParkCompleted?.Invoke(this, new AddOrderByParkCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event AddOrderByParkCompletedEventHandler AddOrderByParkCompleted;

        [SoapDocumentMethod("http://tempuri.org/AddOrderByDepot", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string AddOrderByDepot(int depotid, int uid, string mobile, int carid, string carno, string linkperson, string arrivetime) { return (string)this.Invoke("AddOrderByDepot", new object[] { depotid, uid, mobile, carid, carno, linkperson, arrivetime })[0]; }
        public void AddOrderByDepotAsync(int depotid, int uid, string mobile, int carid, string carno, string linkperson, string arrivetime) { this.InvokeAsync("AddOrderByDepot", new object[] { depotid, uid, mobile, carid, carno, linkperson, arrivetime }, a => this.AddOrderByDepotCompleted?.Invoke(this, new AddOrderByDepotCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event AddOrderByDepotCompletedEventHandler AddOrderByDepotCompleted;

        [SoapDocumentMethod("http://tempuri.org/UpdateOrder", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string UpdateOrder(int orderid, string arrivetime, int carid, string carno, string linkperson) { return (string)this.Invoke("UpdateOrder", new object[] { orderid, arrivetime, carid, carno, linkperson })[0]; }
        public void UpdateOrderAsync(int orderid, string arrivetime, int carid, string carno, string linkperson) { this.InvokeAsync("UpdateOrder", new object[] { orderid, arrivetime, carid, carno, linkperson }, a => this.UpdateOrderCompleted?.Invoke(this, new UpdateOrderCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event UpdateOrderCompletedEventHandler UpdateOrderCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetOrderByID", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetOrderByID(int orderid) { return (string)this.Invoke("GetOrderByID", new object[] { orderid })[0]; }
        public void GetOrderByIDAsync(int orderid) { this.InvokeAsync("GetOrderByID", new object[] { orderid }, a => this.GetOrderByIDCompleted?.Invoke(this, new GetOrderByIDCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetOrderByIDCompletedEventHandler GetOrderByIDCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetOrderListNow", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetOrderListNow(int uid) { return (string)this.Invoke("GetOrderListNow", new object[] { uid })[0]; }
        public void GetOrderListNowAsync(int uid) { this.InvokeAsync("GetOrderListNow", new object[] { uid }, a => this.GetOrderListNowCompleted?.Invoke(this, new GetOrderListNowCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetOrderListNowCompletedEventHandler GetOrderListNowCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetOrderListHistory", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetOrderListHistory(int uid) { return (string)this.Invoke("GetOrderListHistory", new object[] { uid })[0]; }
        public void GetOrderListHistoryAsync(int uid) { this.InvokeAsync("GetOrderListHistory", new object[] { uid }, a => this.GetOrderListHistoryCompleted?.Invoke(this, new GetOrderListHistoryCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetOrderListHistoryCompletedEventHandler GetOrderListHistoryCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetOrderListByParkID", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetOrderListByParkID(int parkid) { return (string)this.Invoke("GetOrderListByParkID", new object[] { parkid })[0]; }
        public void GetOrderListByParkIDAsync(int parkid) { this.InvokeAsync("GetOrderListByParkID", new object[] { parkid }, a => this.GetOrderListByParkIDCompleted?.Invoke(this, new GetOrderListByParkIDCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetOrderListByParkIDCompletedEventHandler GetOrderListByParkIDCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetOrderPayState", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetOrderPayState(int orderid, decimal price) { return (string)this.Invoke("GetOrderPayState", new object[] { orderid, price })[0]; }
        public void GetOrderPayStateAsync(int orderid, decimal price) { this.InvokeAsync("GetOrderPayState", new object[] { orderid, price }, a => this.GetOrderPayStateCompleted?.Invoke(this, new GetOrderPayStateCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetOrderPayStateCompletedEventHandler GetOrderPayStateCompleted;

        [SoapDocumentMethod("http://tempuri.org/Order_Pay", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Order_Pay(int orderid, int uid, string mobile, string paytype, int flag, decimal money, string note) { return (string)this.Invoke("Order_Pay", new object[] { orderid, uid, mobile, paytype, flag, money, note })[0]; }
        public void Order_PayAsync(int orderid, int uid, string mobile, string paytype, int flag, decimal money, string note) { this.InvokeAsync("Order_Pay", new object[] { orderid, uid, mobile, paytype, flag, money, note }, a => this.Order_PayCompleted?.Invoke(this, new Order_PayCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event Order_PayCompletedEventHandler Order_PayCompleted;

        [SoapDocumentMethod("http://tempuri.org/FinisOrder", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string FinisOrder(int orderid) { return (string)this.Invoke("FinisOrder", new object[] { orderid })[0]; }
        public void FinisOrderAsync(int orderid) { this.InvokeAsync("FinisOrder", new object[] { orderid }, a => this.FinisOrderCompleted?.Invoke(this, new FinisOrderCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event FinisOrderCompletedEventHandler FinisOrderCompleted;

        [SoapDocumentMethod("http://tempuri.org/BuyerCancelOrder", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string BuyerCancelOrder(int orderid) { return (string)this.Invoke("BuyerCancelOrder", new object[] { orderid })[0]; }
        public void BuyerCancelOrderAsync(int orderid) { this.InvokeAsync("BuyerCancelOrder", new object[] { orderid }, a => this.BuyerCancelOrderCompleted?.Invoke(this, new BuyerCancelOrderCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event BuyerCancelOrderCompletedEventHandler BuyerCancelOrderCompleted;

        [SoapDocumentMethod("http://tempuri.org/SellerCancelOrder", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string SellerCancelOrder(int orderid) { return (string)this.Invoke("SellerCancelOrder", new object[] { orderid })[0]; }
        public void SellerCancelOrderAsync(int orderid) { this.InvokeAsync("SellerCancelOrder", new object[] { orderid }, a => this.SellerCancelOrderCompleted?.Invoke(this, new SellerCancelOrderCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event SellerCancelOrderCompletedEventHandler SellerCancelOrderCompleted;

        [SoapDocumentMethod("http://tempuri.org/AddTouSu", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string AddTouSu(int orderid, string orderno, int parkid, string address, int to_uid, string to_mobile, int from_uid, string from_mobile, string note) { return (string)this.Invoke("AddTouSu", new object[] { orderid, orderno, parkid, address, to_uid, to_mobile, from_uid, from_mobile, note })[0]; }
        public void AddTouSuAsync(int orderid, string orderno, int parkid, string address, int to_uid, string to_mobile, int from_uid, string from_mobile, string note) { this.InvokeAsync("AddTouSu", new object[] { orderid, orderno, parkid, address, to_uid, to_mobile, from_uid, from_mobile, note }, a => this.AddTouSuCompleted?.Invoke(this, new AddTouSuCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event AddTouSuCompletedEventHandler AddTouSuCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetTousuInfoByOrderID", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetTousuInfoByOrderID(int orderid) { return (string)this.Invoke("GetTousuInfoByOrderID", new object[] { orderid })[0]; }
        public void GetTousuInfoByOrderIDAsync(int orderid) { this.InvokeAsync("GetTousuInfoByOrderID", new object[] { orderid }, a => this.GetTousuInfoByOrderIDCompleted?.Invoke(this, new GetTousuInfoByOrderIDCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetTousuInfoByOrderIDCompletedEventHandler GetTousuInfoByOrderIDCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetMessageListByUID", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetMessageListByUID(int uid) { return (string)this.Invoke("GetMessageListByUID", new object[] { uid })[0]; }
        public void GetMessageListByUIDAsync(int uid) { this.InvokeAsync("GetMessageListByUID", new object[] { uid }, a => this.GetMessageListByUIDCompleted?.Invoke(this, new GetMessageListByUIDCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetMessageListByUIDCompletedEventHandler GetMessageListByUIDCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetMessageInfoByID", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetMessageInfoByID(int id) { return (string)this.Invoke("GetMessageInfoByID", new object[] { id })[0]; }
        public void GetMessageInfoByIDAsync(int id) { this.InvokeAsync("GetMessageInfoByID", new object[] { id }, a => this.GetMessageInfoByIDCompleted?.Invoke(this, new GetMessageInfoByIDCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetMessageInfoByIDCompletedEventHandler GetMessageInfoByIDCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetMessageWeiDuByUID", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetMessageWeiDuByUID(int uid) { return (string)this.Invoke("GetMessageWeiDuByUID", new object[] { uid })[0]; }
        public void GetMessageWeiDuByUIDAsync(int uid) { this.InvokeAsync("GetMessageWeiDuByUID", new object[] { uid }, a => this.GetMessageWeiDuByUIDCompleted?.Invoke(this, new GetMessageWeiDuByUIDCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetMessageWeiDuByUIDCompletedEventHandler GetMessageWeiDuByUIDCompleted;

        [SoapDocumentMethod("http://tempuri.org/UpdateMessageState", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string UpdateMessageState(int id) { return (string)this.Invoke("UpdateMessageState", new object[] { id })[0]; }
        public void UpdateMessageStateAsync(int id) { this.InvokeAsync("UpdateMessageState", new object[] { id }, a => this.UpdateMessageStateCompleted?.Invoke(this, new UpdateMessageStateCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event UpdateMessageStateCompletedEventHandler UpdateMessageStateCompleted;

        [SoapDocumentMethod("http://tempuri.org/DeleteMessByID", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string DeleteMessByID(int id) { return (string)this.Invoke("DeleteMessByID", new object[] { id })[0]; }
        public void DeleteMessByIDAsync(int id) { this.InvokeAsync("DeleteMessByID", new object[] { id }, a => this.DeleteMessByIDCompleted?.Invoke(this, new DeleteMessByIDCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event DeleteMessByIDCompletedEventHandler DeleteMessByIDCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetMoneyLogList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetMoneyLogList(int uid) { return (string)this.Invoke("GetMoneyLogList", new object[] { uid })[0]; }
        public void GetMoneyLogListAsync(int uid) { this.InvokeAsync("GetMoneyLogList", new object[] { uid }, a => this.GetMoneyLogListCompleted?.Invoke(this, new GetMoneyLogListCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetMoneyLogListCompletedEventHandler GetMoneyLogListCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetTiXianMoney", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetTiXianMoney(int uid) { return (string)this.Invoke("GetTiXianMoney", new object[] { uid })[0]; }
        public void GetTiXianMoneyAsync(int uid) { this.InvokeAsync("GetTiXianMoney", new object[] { uid }, a => this.GetTiXianMoneyCompleted?.Invoke(this, new GetTiXianMoneyCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event GetTiXianMoneyCompletedEventHandler GetTiXianMoneyCompleted;

        [SoapDocumentMethod("http://tempuri.org/AddTiXian", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string AddTiXian(int uid, string mobile, string type, string cardno, string uname, decimal money) { return (string)this.Invoke("AddTiXian", new object[] { uid, mobile, type, cardno, uname, money })[0]; }
        public void AddTiXianAsync(int uid, string mobile, string type, string cardno, string uname, decimal money) { this.InvokeAsync("AddTiXian", new object[] { uid, mobile, type, cardno, uname, money }, a => this.AddTiXianCompleted?.Invoke(this, new AddTiXianCompletedEventArgs((InvokeCompletedEventArgs)a))); }
        public event AddTiXianCompletedEventHandler AddTiXianCompleted;
    }

    public delegate void SendMessageCompletedEventHandler(object sender, SendMessageCompletedEventArgs e);
    public partial class SendMessageCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal SendMessageCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void RegisterUserCompletedEventHandler(object sender, RegisterUserCompletedEventArgs e);
    public partial class RegisterUserCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal RegisterUserCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetUserInfoCompletedEventHandler(object sender, GetUserInfoCompletedEventArgs e);
    public partial class GetUserInfoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetUserInfoCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetUserInfoByIDCompletedEventHandler(object sender, GetUserInfoByIDCompletedEventArgs e);
    public partial class GetUserInfoByIDCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetUserInfoByIDCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetUserBalanceCompletedEventHandler(object sender, GetUserBalanceCompletedEventArgs e);
    public partial class GetUserBalanceCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetUserBalanceCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public decimal Result { get { this.RaiseExceptionIfNecessary(); return (decimal)this.results[0]; } }
    }

    public delegate void UpdateUserProvinceCompletedEventHandler(object sender, UpdateUserProvinceCompletedEventArgs e);
    public partial class UpdateUserProvinceCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal UpdateUserProvinceCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void UpdateUserNameAndGenderCompletedEventHandler(object sender, UpdateUserNameAndGenderCompletedEventArgs e);
    public partial class UpdateUserNameAndGenderCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal UpdateUserNameAndGenderCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void UdatePhoneCompletedEventHandler(object sender, UdatePhoneCompletedEventArgs e);
    public partial class UdatePhoneCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal UdatePhoneCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void AddUserPayLogCompletedEventHandler(object sender, AddUserPayLogCompletedEventArgs e);
    public partial class AddUserPayLogCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal AddUserPayLogCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetConfigValueByTypeCompletedEventHandler(object sender, GetConfigValueByTypeCompletedEventArgs e);
    public partial class GetConfigValueByTypeCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetConfigValueByTypeCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void AddCarCompletedEventHandler(object sender, AddCarCompletedEventArgs e);
    public partial class AddCarCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal AddCarCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetCarListStrCompletedEventHandler(object sender, GetCarListStrCompletedEventArgs e);
    public partial class GetCarListStrCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetCarListStrCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetCarCountCompletedEventHandler(object sender, GetCarCountCompletedEventArgs e);
    public partial class GetCarCountCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetCarCountCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetCarInfoCompletedEventHandler(object sender, GetCarInfoCompletedEventArgs e);
    public partial class GetCarInfoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetCarInfoCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void DeleteCarByIDCompletedEventHandler(object sender, DeleteCarByIDCompletedEventArgs e);
    public partial class DeleteCarByIDCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal DeleteCarByIDCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void AddPark1CompletedEventHandler(object sender, AddPark1CompletedEventArgs e);
    public partial class AddPark1CompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal AddPark1CompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetParkInfoCompletedEventHandler(object sender, GetParkInfoCompletedEventArgs e);
    public partial class GetParkInfoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetParkInfoCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetParkingParkListCompletedEventHandler(object sender, GetParkingParkListCompletedEventArgs e);
    public partial class GetParkingParkListCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetParkingParkListCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetHistoryParkListCompletedEventHandler(object sender, GetHistoryParkListCompletedEventArgs e);
    public partial class GetHistoryParkListCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetHistoryParkListCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void CanelParkCompletedEventHandler(object sender, CanelParkCompletedEventArgs e);
    public partial class CanelParkCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal CanelParkCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetParkListByTimeAndAreaCompletedEventHandler(object sender, GetParkListByTimeAndAreaCompletedEventArgs e);
    public partial class GetParkListByTimeAndAreaCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetParkListByTimeAndAreaCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetDepotUserByAreaAndLoctionCompletedEventHandler(object sender, GetDepotUserByAreaAndLoctionCompletedEventArgs e);
    public partial class GetDepotUserByAreaAndLoctionCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetDepotUserByAreaAndLoctionCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetDepoUserInfoCompletedEventHandler(object sender, GetDepoUserInfoCompletedEventArgs e);
    public partial class GetDepoUserInfoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetDepoUserInfoCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetHotParkAddListCompletedEventHandler(object sender, GetHotParkAddListCompletedEventArgs e);
    public partial class GetHotParkAddListCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetHotParkAddListCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void AddOrderByParkCompletedEventHandler(object sender, AddOrderByParkCompletedEventArgs e);
    public partial class AddOrderByParkCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal AddOrderByParkCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void AddOrderByDepotCompletedEventHandler(object sender, AddOrderByDepotCompletedEventArgs e);
    public partial class AddOrderByDepotCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal AddOrderByDepotCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void UpdateOrderCompletedEventHandler(object sender, UpdateOrderCompletedEventArgs e);
    public partial class UpdateOrderCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal UpdateOrderCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetOrderByIDCompletedEventHandler(object sender, GetOrderByIDCompletedEventArgs e);
    public partial class GetOrderByIDCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetOrderByIDCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetOrderListNowCompletedEventHandler(object sender, GetOrderListNowCompletedEventArgs e);
    public partial class GetOrderListNowCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetOrderListNowCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetOrderListHistoryCompletedEventHandler(object sender, GetOrderListHistoryCompletedEventArgs e);
    public partial class GetOrderListHistoryCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetOrderListHistoryCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetOrderListByParkIDCompletedEventHandler(object sender, GetOrderListByParkIDCompletedEventArgs e);
    public partial class GetOrderListByParkIDCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetOrderListByParkIDCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetOrderPayStateCompletedEventHandler(object sender, GetOrderPayStateCompletedEventArgs e);
    public partial class GetOrderPayStateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetOrderPayStateCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void Order_PayCompletedEventHandler(object sender, Order_PayCompletedEventArgs e);
    public partial class Order_PayCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal Order_PayCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void FinisOrderCompletedEventHandler(object sender, FinisOrderCompletedEventArgs e);
    public partial class FinisOrderCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal FinisOrderCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void BuyerCancelOrderCompletedEventHandler(object sender, BuyerCancelOrderCompletedEventArgs e);
    public partial class BuyerCancelOrderCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal BuyerCancelOrderCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void SellerCancelOrderCompletedEventHandler(object sender, SellerCancelOrderCompletedEventArgs e);
    public partial class SellerCancelOrderCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal SellerCancelOrderCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void AddTouSuCompletedEventHandler(object sender, AddTouSuCompletedEventArgs e);
    public partial class AddTouSuCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal AddTouSuCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetTousuInfoByOrderIDCompletedEventHandler(object sender, GetTousuInfoByOrderIDCompletedEventArgs e);
    public partial class GetTousuInfoByOrderIDCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetTousuInfoByOrderIDCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetMessageListByUIDCompletedEventHandler(object sender, GetMessageListByUIDCompletedEventArgs e);
    public partial class GetMessageListByUIDCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetMessageListByUIDCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetMessageInfoByIDCompletedEventHandler(object sender, GetMessageInfoByIDCompletedEventArgs e);
    public partial class GetMessageInfoByIDCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetMessageInfoByIDCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetMessageWeiDuByUIDCompletedEventHandler(object sender, GetMessageWeiDuByUIDCompletedEventArgs e);
    public partial class GetMessageWeiDuByUIDCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetMessageWeiDuByUIDCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void UpdateMessageStateCompletedEventHandler(object sender, UpdateMessageStateCompletedEventArgs e);
    public partial class UpdateMessageStateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal UpdateMessageStateCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void DeleteMessByIDCompletedEventHandler(object sender, DeleteMessByIDCompletedEventArgs e);
    public partial class DeleteMessByIDCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal DeleteMessByIDCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetMoneyLogListCompletedEventHandler(object sender, GetMoneyLogListCompletedEventArgs e);
    public partial class GetMoneyLogListCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetMoneyLogListCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void GetTiXianMoneyCompletedEventHandler(object sender, GetTiXianMoneyCompletedEventArgs e);
    public partial class GetTiXianMoneyCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetTiXianMoneyCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public delegate void AddTiXianCompletedEventHandler(object sender, AddTiXianCompletedEventArgs e);
    public partial class AddTiXianCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal AddTiXianCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public partial class AddChongZhiLogCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal AddChongZhiLogCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }

    public partial class GetFabuOpenSateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal GetFabuOpenSateCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState) { this.results = a.Results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return (string)this.results[0]; } }
    }
}
