namespace Optima.Common.Logic.Helpers
{
    /// <summary>
    /// Joins configuration-tree paths as CfgViewPaths builds them (written from its callers): the child caption after a
    /// backslash, the separator ConfigTreeNode splits node paths on.
    /// </summary>
    public static class CfgViewPathExtensions
    {
        public static string CombinePaths(this string path, string caption)
        {
            return path + "\\" + caption;
        }
    }
}
