using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Klasa umożliwia blokowanie auto-walidacji dla wybranego kontrolera/formatki
    /// </summary>
    public class ValidationLocker
    {
        private readonly ContainerControl _control;
        /// <summary>
        /// Nesting depth: only the outermost lock saves AutoValidate and only the outermost unlock
        /// restores it.
        /// </summary>
        int _validationLockCounter;
        AutoValidate _savedValidationState;

        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        /// <param name="control"></param>
        public ValidationLocker(ContainerControl control)
        {
            _validationLockCounter = 0;
            _control = control;
        }

        /// <summary>
        /// Zwraca control - formatkę/kontroler, dla którego wykonywana jest walidacja
        /// </summary>
        public ContainerControl Control1
        {
            get { return _control; }
        }

        /// <summary>
        /// Zwraca informację czy walidacja jest zablokowana, true - zablokowana, false - czynna
        /// </summary>
        public bool ValidationLocked
        {
            get { return _validationLockCounter != 0; }
        }

        /// <summary>
        /// Blokowanie walidacji
        /// </summary>
        public void LockValidation()
        {
            if (!this.ValidationLocked)
            {
                // Saved on the first lock only; a nested lock would otherwise save Disable and
                // restore it.
                this._savedValidationState = this._control.AutoValidate;
                this._control.AutoValidate = AutoValidate.Disable;
            }
            this._validationLockCounter++;
        }

        /// <summary>
        /// Odblokowanie walidacji, bez wykonania walidacji danych
        /// </summary>
        public void UnLockValidation()
        {
            UnLockValidation(false);
        }

        /// <summary>
        /// Odblokowanie walidacji
        /// </summary>
        /// <param name="validate">True - po odblokowaniu walidacji przeprowadzana jest ponownie walidacja. False - domyślna: po deblokowaniu walidacja nie jest przeprowadzana.</param>
        public void UnLockValidation(bool validate)
        {
            // Example: Lock, Lock, Unlock leaves validation disabled; the second Unlock restores
            // the saved state.
            this._validationLockCounter--;
            if (!this.ValidationLocked)
            {
                _control.AutoValidate = this._savedValidationState;
                // Validation runs only once the last lock is released.
                if (validate)
                {
                    this._control.Validate();
                }
            }
        }
    }
}
