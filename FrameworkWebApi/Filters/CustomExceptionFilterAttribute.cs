/*
 * Answers for any exception escaping an action with this filter. An HttpResponseException keeps
 * its own response, so 404s and the sign-in service's error answers pass through unchanged. A
 * ValidationException gets 400 with its Errors, and anything else gets 500 with the exception
 * message.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Filters;
using FrameworkWebApi.Validations;

namespace FrameworkWebApi.Filters
{
    /// <summary>
    /// Turns exceptions into a JSON array of messages: 400 for validation errors, 500 for the rest.
    /// </summary>
    public class CustomExceptionFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext context)
        {
            var e = context.Exception;
            if (e is HttpResponseException r)
                context.Response = r.Response;
            else if (e is ValidationException v)
                context.Response = context.Request.CreateResponse(HttpStatusCode.BadRequest, v.Errors);
            else
                context.Response = context.Request.CreateResponse(HttpStatusCode.InternalServerError, new[] { e.Message });
        }
    }
}
