/*
 * Plugin that, on load, installs the device-communication server and the device data-access
 * services into the host application's service container. The constructor records which SDK the
 * plugin works with and hands the base class this assembly. Load chooses the server class from
 * that SDK type, then registers the server and a fixed set of DAL objects, each built with the
 * host application. The registration runs only when the host has an application and no
 * IDeviceServer is registered yet, so loading twice does not add the services again.
 */
using System.Reflection;
using OBMEVAN.Framework;
using OBMEVAN.Utils;
using OBMEVAN.Data.Model;
using Assembly=System.Reflection.Assembly;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.MachinesManager.Data;
using System.ComponentModel.Design;

namespace OBMEVAN.MachinesManager
{
    public class MachinesManagerPlug : PluginBase
    {
        private SDKType _SDKType;
        /// <summary>
        /// The default SDK type selects DevServer; only StandaloneSDK selects STDDevServer.
        /// </summary>
        public MachinesManagerPlug(SDKType sdkType = SDKType.ZKSDK)
        {
            _SDKType = sdkType;
            // The base plugin gets this assembly, the one that defines these server and DAL
            // classes.
            base.PlugAssembly = typeof(MachinesManagerPlug).Assembly;
        }

        public override void Load()
        {
            base.Load();

            if (this.Application != null)
            {
                // The IDeviceServer check guards the whole block, so if some other component
                // already supplied a server, none of the DAL services below are added either.
                if (this.Application.GetService(typeof(IDeviceServer)) == null)
                {
                    IDeviceServer server;
                    if (_SDKType == SDKType.StandaloneSDK)
                    {
                        server = new STDDevServer();
                    }
                    else
                    {
                        server = new DevServer();
                    }
                    this.Application.AddService(typeof(IDeviceServer), server);
                    // Each DAL object is handed the host application and published under its
                    // interface type.
                    IDeviceParam s_IDeviceParam = new DeviceParamDal(this.Application);
                    this.Application.AddService(typeof(IDeviceParam), s_IDeviceParam);
                    IFirstCard s_IFirstCard = new FirstCardDal(this.Application);
                    this.Application.AddService(typeof(IFirstCard), s_IFirstCard);
                    IHoliday s_IHoliday = new HolidayDal(this.Application);
                    this.Application.AddService(typeof(IHoliday), s_IHoliday);
                    IInOutFun s_IInOutFun = new InOutFunDal(this.Application);
                    this.Application.AddService(typeof(IInOutFun), s_IInOutFun);
                    IMultimCard s_IMultimCard = new MultimCardDal(this.Application);
                    this.Application.AddService(typeof(IMultimCard), s_IMultimCard);
                    ITemplateV10 s_ITemplateV10 = new TemplateV10Dal(this.Application);
                    this.Application.AddService(typeof(ITemplateV10), s_ITemplateV10);
                    ITimeZone s_ITimeZone = new TimeZoneDal(this.Application);
                    this.Application.AddService(typeof(ITimeZone), s_ITimeZone);
                    ITransAction s_ITransAction = new TransActionDal(this.Application);
                    this.Application.AddService(typeof(ITransAction), s_ITransAction);
                    IUserAuthorize s_IUserAuthorize = new UserAuthorizeDal(this.Application);
                    this.Application.AddService(typeof(IUserAuthorize), s_IUserAuthorize);
                    IUser s_IUser = new UserDal(this.Application);
                    this.Application.AddService(typeof(IUser), s_IUser);
                    IFVTemplate s_IFVTemplate = new FVTemplateDal(this.Application);
                    this.Application.AddService(typeof(IFVTemplate), s_IFVTemplate);
                    IFaceTemp s_IFaceTemp = new FaceTempDal(this.Application);
                    this.Application.AddService(typeof(IFaceTemp), s_IFaceTemp);
                    IBioTemplate s_IBioTemplate = new BioTemplateDal(this.Application);
                    this.Application.AddService(typeof(IBioTemplate), s_IBioTemplate);
                }
            }
        }

        public override void UnLoad()
        {
            // Unloading does only the base work; the services added in Load stay registered with
            // the application.
            base.UnLoad();
        }
    }
}
