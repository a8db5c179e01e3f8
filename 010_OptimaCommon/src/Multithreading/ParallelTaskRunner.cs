/*
 * Runs a delegate over every item of a collection on the thread pool with a bounded degree of
 * parallelism, optionally giving each call its own session created from the context's login. An
 * item's exception is logged as fatal and swallowed, so one failing item does not stop the others
 * and Run returns normally once all items finish. The same shared parameter dictionary is passed
 * to every concurrent call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CDNBase;
using Optima.Common.Helpers;
using log4net;

namespace Optima.Common.Multithreading
{
    public class ParallelTaskRunner<T>
    {
        private readonly IOptimaContext _optimaContext;
        private readonly ILogin _login;

        private short _maxParallelTasksCount;
        
        public ParallelTaskRunner(IOptimaContext optimaContext)
        {
            _optimaContext = optimaContext;
            // The login is read once here and reused to open a session for each item.
            _login = _optimaContext.LoginData.Login;
            // Default of four concurrent items; ParallelOptions rejects 0 or values below -1 when
            // MakeParallelOptions runs, and -1 removes the limit.
            MaxParallelTasksCount = 4;
        }

        public short MaxParallelTasksCount
        {
            get
            {
                return _maxParallelTasksCount;
            }
            set
            {
                _maxParallelTasksCount = value;
            }
        }

        public void Run(ParallelTask<T> task, ICollection<T> items, IDictionary<string, object> commonParameters)
        {
            Parallel.ForEach(items, MakeParallelOptions(), item =>
                InvokeTask(task, item, commonParameters));
        }

        public void Run(ParallelTaskWithSession<T> task, ICollection<T> items, IDictionary<string, object> commonParameters)
        {
            Parallel.ForEach(items, MakeParallelOptions(), item =>
                InvokeTaskWithSession(task, item, commonParameters));
        }

        private void InvokeTask(ParallelTask<T> task, T item, IDictionary<string, object> sharedParameters)
        {
            try
            {
                task(item, sharedParameters);
            }
            catch (System.Exception ex)
            {
                var logger = LogManager.GetLogger(typeof(ParallelTaskRunner<T>));
                logger.Fatal(ex.Message, ex);
            }
        }

        private void InvokeTaskWithSession(ParallelTaskWithSession<T> task, T item, IDictionary<string, object> sharedParameters)
        {
            try
            {
                // One session per item, disposed when the task returns or throws; if CreateSession
                // returns something other than AdoSessionClass, the task receives null.
                using (var session = _login.CreateSession() as AdoSessionClass)
                {
                    task(session, item, sharedParameters);
                }
            }
            catch (System.Exception ex)
            {
                var logger = LogManager.GetLogger(typeof(ParallelTaskRunner<T>));
                logger.Fatal(ex.Message, ex);
            }
        }

        private ParallelOptions MakeParallelOptions()
        {
            return new ParallelOptions { MaxDegreeOfParallelism = MaxParallelTasksCount };
        }
    }
}
