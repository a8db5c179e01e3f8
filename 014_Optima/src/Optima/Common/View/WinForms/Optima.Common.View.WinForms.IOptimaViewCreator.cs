/*
 * COM-visible dispatch contract that lets COM clients show or create a view from a numeric id,
 * show an existing view object, and call a named method on a view with zero to four object
 * arguments.
 */
using System;
using System.Runtime.InteropServices;
using Optima.Common.View.WinForms.Controls;
using Optima.Common;

namespace Optima.Common.View.WinForms
{
    [ComVisible(true)]
    [Guid("CB3BDBBF-19AE-400F-8305-521D33B339D5")]
    public interface IOptimaViewCreator
    {
        /// <summary>
        /// Late-bound COM callers bind to these fixed DispId values, so renumbering any member
        /// breaks existing clients.
        /// </summary>
        [DispId(1)]
        void Show(int ViewId);

        [DispId(2)]
        object CreateView(int ViewId);

        [DispId(3)]
        void ShowView(Object view);

        [DispId(4)]
        void InvokeMethod(Object view, String method);

        /// <summary>
        /// Each argument count has its own name and DispId, since COM interfaces carry no
        /// overloads.
        /// </summary>
        [DispId(5)]
        void InvokeMethodP1(Object view, String method, Object param1);

        [DispId(6)]
        void InvokeMethodP2(Object view, String method, Object param1, Object param2);

        [DispId(7)]
        void InvokeMethodP3(Object view, String method, Object param1, Object param2, Object param3);

        [DispId(8)]
        void InvokeMethodP4(Object view, String method, Object param1, Object param2, Object param3, Object param4);
    }
}
