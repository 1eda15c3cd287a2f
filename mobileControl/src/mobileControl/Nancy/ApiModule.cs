/*
 * Serves judge data over HTTP by asking each competition window in the shared data model for a
 * pin. The first match is returned as one pipe-separated string, and a 404 is returned if no
 * window matches. A separate helper wraps any object as a UTF-8 JSON response.
 */
using System;
using System.Text;
using mobileControl.Model;
using Nancy;
using Nancy.Security;

namespace mobileControl.Nancy
{
    public class ApiModule : NancyModule
    {
        public ApiModule()
        {
            Get["/GetData/{Pin}"] = request =>
            {
                var pin = request.Pin.ToString();
                var device = Request.Query["device"];

                var result = "";
                foreach (CompetitionWindow wnd in NancyHttpServer.Context.Windows.Values)
                {
                    result = wnd.GetDataForJudgePin(pin, device);
                    if (result != null)
                    {
                        // Pipes inside the data become dashes so the three pipe-separated fields
                        // stay apart. For example, id 5, data "a|b" and markings "m" give
                        // "5|a-b|m".
                        result = result.Replace('|', '-');
                        result = wnd.CompetitionId + "|" + result + "|" + wnd.GetMarkingsForJudge(pin);
                        return result;
                    }
                }
                return HttpStatusCode.NotFound;
            };
        }

        public Response GetJsonResponse(object obj)
        {
            var jsonResult = General.JsonHelper.SerializeObject(obj, null);
            var jsonBytes = Encoding.UTF8.GetBytes(jsonResult);

            var jsonResponse = new Response
            {
                ContentType = "application/json",
                Contents = s => s.Write(jsonBytes, 0, jsonBytes.Length)
            };
            return jsonResponse;
        }
    }
}
