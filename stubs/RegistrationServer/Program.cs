// Stand-in registration server (the real sign-in and billing service is not rebuilt):
// hosts RegistrationService over SOAP 1.1 (SoapCore, DataContractSerializer) at
// http://127.0.0.1:<port>/RegistrationService.svc, the port given on the command line.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using SoapCore;

namespace RegistrationServer
{
    public class Program
    {
        public const string Path = "/RegistrationService.svc";

        public static void Main(string[] args)
        {
            Build(int.Parse(args[0])).Run();
        }

        public static WebApplication Build(int port)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            builder.Services.AddSoapCore();
            builder.Services.AddHttpContextAccessor();
            builder.Services.AddSingleton<RegistrationService>();
            WebApplication app = builder.Build();
            ((IApplicationBuilder)app).UseSoapEndpoint<RegistrationService>(Path, new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            return app;
        }
    }
}
