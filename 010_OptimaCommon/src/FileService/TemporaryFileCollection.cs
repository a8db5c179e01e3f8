/*
 * A list of temporary files whose Dispose disposes each one and then empties the list.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.FileService
{
    public class TemporaryFileCollection : List<TemporaryFile>, IDisposable
    {
        public void Dispose()
        {
            this.ForEach(f => f.Dispose());
            this.Clear();
        }
    }
}
