/*
 * Checks whether the presenter's server accepts the SA login, first with the stored SA password
 * and then with an empty one, and records the outcome in the presenter's SAOperator and
 * SAEmptyPass flags. Presenter must be set before any member is used, since every member reads
 * through it.
 */
using Optima.Common.Logic;
using System;
using System.Threading.Tasks;

namespace Optima.Common.View.Presenters
{
    public class SAOperator
    {
        private BaseSheetPresenter _Presenter;
        public BaseSheetPresenter Presenter
        {
            get { return _Presenter; }
            set { _Presenter = value; }
        }

        private int _Result = 0;

        public int Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        public string ErrorMessage
        {
            get { return _Presenter.ErrorMessage; }            
        }

        /// <summary>
        /// Returns true when either attempt gives a nonzero code. Result keeps the last code, which
        /// is zero when both attempts fail.
        /// </summary>
        public async Task<bool> CheckAsynk()
        {
            _Result = 0;
            _Result = await _Presenter.TestConnection(_Presenter.FirmBaseServer, _Presenter.SALogin, _Presenter.SAPass, false, 1000);
            if (_Result != 0)
            {
                _Presenter.SAOperator = true;
                _Presenter.SAEmptyPass = false;
            }
            else
            {
                // Reached only when the stored password is refused; success here marks the account
                // as having an empty password.
                _Result = await _Presenter.TestConnection(_Presenter.FirmBaseServer, _Presenter.SALogin, "", false, 1000);
                if (_Result != 0)
                {
                    _Presenter.SAOperator = true;
                    _Presenter.SAEmptyPass = true;
                }
                else
                {
                    _Presenter.SAOperator = false;
                    _Presenter.SAEmptyPass = false;
                }
            }
            return _Result != 0;
        }
    }
}
