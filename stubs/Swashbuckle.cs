// Stand-in for Swashbuckle.Core, which NuGet does not serve here.
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Swashbuckle.Application
{
    public static class HttpConfigurationExtensions
    {
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration config, Action<SwaggerDocsConfig> configure)
        {
            var swagger = new SwaggerEnabledConfiguration { Config = config };
            configure(swagger.Docs);
            config.Routes.MapHttpRoute("swagger_docs", "swagger/docs/{apiVersion}", null, null, swagger);
            return swagger;
        }
    }

    public class SwaggerDocsConfig
    {
        internal string Version, Title;

        public void SingleApiVersion(string version, string title)
        {
            Version = version;
            Title = title;
        }
    }

    public class SwaggerUiConfig
    {
    }

    public class SwaggerEnabledConfiguration : HttpMessageHandler
    {
        internal HttpConfiguration Config;
        internal SwaggerDocsConfig Docs = new SwaggerDocsConfig();

        public void EnableSwaggerUi(Action<SwaggerUiConfig> configure)
        {
            // The configure callback is never invoked here, whereas Swashbuckle applies it.
            Config.Routes.MapHttpRoute("swagger", "swagger", null, null, this);
        }

        // The document, or at swagger the UI on it from swagger-ui-dist's files.
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (request.RequestUri.Segments.Last() == "swagger")
                return Task.FromResult(new HttpResponseMessage { Content = new StringContent("<!DOCTYPE html><link rel=stylesheet href=node_modules/swagger-ui-dist/swagger-ui.css><body><script src=node_modules/swagger-ui-dist/swagger-ui-bundle.js></script><script>SwaggerUIBundle({url:'swagger/docs/" + Docs.Version + "',dom_id:'body'})</script>", null, "text/html") });
            if (request.RequestUri.Segments.Last() != Docs.Version)
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.NotFound));
            // Unlike Swashbuckle, the document gives each method only an operationId and a fixed
            // 200 response. It has no parameters, schemas or definitions.
            return Task.FromResult(request.CreateResponse(HttpStatusCode.OK, new
            {
                swagger = "2.0",
                info = new { version = Docs.Version, title = Docs.Title },
                paths = Config.Services.GetApiExplorer().ApiDescriptions.GroupBy(api => "/" + api.RelativePath).ToDictionary(path => path.Key, path => path.ToDictionary(
                    api => api.HttpMethod.Method.ToLower(),
                    api => new { operationId = api.ActionDescriptor.ControllerDescriptor.ControllerName + "_" + api.ActionDescriptor.ActionName, responses = JObject.Parse("{200:{description:'OK'}}") }))
            }, Config.Formatters.JsonFormatter));
        }
    }
}
