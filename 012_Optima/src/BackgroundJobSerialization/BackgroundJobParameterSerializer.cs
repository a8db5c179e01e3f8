/*
 * Converts job parameters to and from JSON with Newtonsoft.Json. Deserialization takes the
 * concrete parameters class from the job type's generic base, so the JSON itself carries no type
 * information.
 */
using Newtonsoft.Json;
using Optima.Common.Logic.BackgroundJobs;

namespace BackgroundJobSerialization
{
    static class BackgroundJobParameterSerializer
    {
        public static string SerializeToJson(this IBackgroundJobParameters parameters)
        {
            return JsonConvert.SerializeObject(parameters);
        }
        
        public static IBackgroundJobParameters DeserializeParameters(string json, BackgroundJobType backgroundJobType)
        {
            return (IBackgroundJobParameters)JsonConvert.DeserializeObject(json, backgroundJobType.GetJobParametersClassType());
        }
    }
}
