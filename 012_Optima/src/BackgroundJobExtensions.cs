/*
 * Round-trips background job parameters through JSON with Json.NET, using the job type to choose
 * the concrete class to deserialize into.
 */
using Newtonsoft.Json;
using Optima.Common.Logic.BackgroundJobs;

internal static class BackgroundJobExtensions
{
    public static string ToJsonString(this IBackgroundJobParameters jobParams)
    {
        return JsonConvert.SerializeObject(jobParams);
    }

    public static IBackgroundJobParameters FromJson(string json, BackgroundJobType type)
    {
        return (IBackgroundJobParameters)JsonConvert.DeserializeObject(json, type.GetJobParametersClassType());
    }
}
