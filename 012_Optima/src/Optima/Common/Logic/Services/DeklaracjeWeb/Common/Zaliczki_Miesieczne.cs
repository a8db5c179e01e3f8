namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    /// <summary>
    /// A class representing data segment 'Zaliczki_Miesieczne'
    /// </summary>
    public class Zaliczki_Miesieczne
    {
        // description: Zaliczka 1
        // type:        decimal
        private decimal zaliczka1;

        // description: Zaliczka 2
        // type:        decimal
        private decimal zaliczka2;

        // description: Zaliczka 3
        // type:        decimal
        private decimal zaliczka3;

        // description: Zaliczka 4
        // type:        decimal
        private decimal zaliczka4;

        // description: Zaliczka 5
        // type:        decimal
        private decimal zaliczka5;

        // description: Zaliczka 6
        // type:        decimal
        private decimal zaliczka6;

        // description: Zaliczka 7
        // type:        decimal
        private decimal zaliczka7;

        // description: Zaliczka 8
        // type:        decimal
        private decimal zaliczka8;

        // description: Zaliczka 9
        // type:        decimal
        private decimal zaliczka9;

        // description: Zaliczka 10
        // type:        decimal
        private decimal zaliczka10;

        // description: Zaliczka 11
        // type:        decimal
        private decimal zaliczka11;

        // description: Zaliczka 12
        // type:        decimal
        private decimal zaliczka12;

        // description: Zaliczka 13
        // type:        decimal
        private decimal zaliczka13;

        // description: Zaliczka 14
        // type:        decimal
        private decimal zaliczka14;

        // description: Zaliczka 15
        // type:        decimal
        private decimal zaliczka15;

        // description: Zaliczka 16
        // type:        decimal
        private decimal zaliczka16;

        // description: Zaliczka 17
        // type:        decimal
        private decimal zaliczka17;

        // description: Zaliczka 18
        // type:        decimal
        private decimal zaliczka18;

        // description: Zaliczka 19
        // type:        decimal
        private decimal zaliczka19;

        // description: Zaliczka 20
        // type:        decimal
        private decimal zaliczka20;

        // description: Zaliczka 21
        // type:        decimal
        private decimal zaliczka21;

        // description: Zaliczka 22
        // type:        decimal
        private decimal zaliczka22;

        // description: Zaliczka_23
        // type:        decimal
        private decimal zaliczka23;

        /// <summary>
        /// Getter/setter for variable: Zaliczka_1
        /// </summary>
        /// <value>Variable: Zaliczka_1</value>
        /// <returns>Variable: Zaliczka_1</returns>
        public decimal Zaliczka_1 { get => zaliczka1; set => zaliczka1 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_2
        /// </summary>
        /// <value>Variable: Zaliczka_2</value>
        /// <returns>Variable: Zaliczka_2</returns>
        public decimal Zaliczka_2 { get => zaliczka2; set => zaliczka2 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_3
        /// </summary>
        /// <value>Variable: Zaliczka_3</value>
        /// <returns>Variable: Zaliczka_3</returns>
        public decimal Zaliczka_3 { get => zaliczka3; set => zaliczka3 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_4
        /// </summary>
        /// <value>Variable: Zaliczka_4</value>
        /// <returns>Variable: Zaliczka_4</returns>
        public decimal Zaliczka_4 { get => zaliczka4; set => zaliczka4 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_5
        /// </summary>
        /// <value>Variable: Zaliczka_5</value>
        /// <returns>Variable: Zaliczka_5</returns>
        public decimal Zaliczka_5 { get => zaliczka5; set => zaliczka5 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_6
        /// </summary>
        /// <value>Variable: Zaliczka_6</value>
        /// <returns>Variable: Zaliczka_6</returns>
        public decimal Zaliczka_6 { get => zaliczka6; set => zaliczka6 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_7
        /// </summary>
        /// <value>Variable: Zaliczka_7</value>
        /// <returns>Variable: Zaliczka_7</returns>
        public decimal Zaliczka_7 { get => zaliczka7; set => zaliczka7 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_8
        /// </summary>
        /// <value>Variable: Zaliczka_8</value>
        /// <returns>Variable: Zaliczka_8</returns>
        public decimal Zaliczka_8 { get => zaliczka8; set => zaliczka8 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_9
        /// </summary>
        /// <value>Variable: Zaliczka_9</value>
        /// <returns>Variable: Zaliczka_9</returns>
        public decimal Zaliczka_9 { get => zaliczka9; set => zaliczka9 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_10
        /// </summary>
        /// <value>Variable: Zaliczka_10</value>
        /// <returns>Variable: Zaliczka_10</returns>
        public decimal Zaliczka_10 { get => zaliczka10; set => zaliczka10 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_11
        /// </summary>
        /// <value>Variable: Zaliczka_11</value>
        /// <returns>Variable: Zaliczka_11</returns>
        public decimal Zaliczka_11 { get => zaliczka11; set => zaliczka11 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_12
        /// </summary>
        /// <value>Variable: Zaliczka_12</value>
        /// <returns>Variable: Zaliczka_12</returns>
        public decimal Zaliczka_12 { get => zaliczka12; set => zaliczka12 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_13
        /// </summary>
        /// <value>Variable: Zaliczka_13</value>
        /// <returns>Variable: Zaliczka_13</returns>
        public decimal Zaliczka_13 { get => zaliczka13; set => zaliczka13 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_14
        /// </summary>
        /// <value>Variable: Zaliczka_14</value>
        /// <returns>Variable: Zaliczka_14</returns>
        public decimal Zaliczka_14 { get => zaliczka14; set => zaliczka14 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_15
        /// </summary>
        /// <value>Variable: Zaliczka_15</value>
        /// <returns>Variable: Zaliczka_15</returns>
        public decimal Zaliczka_15 { get => zaliczka15; set => zaliczka15 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_16
        /// </summary>
        /// <value>Variable: Zaliczka_16</value>
        /// <returns>Variable: Zaliczka_16</returns>
        public decimal Zaliczka_16 { get => zaliczka16; set => zaliczka16 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_17
        /// </summary>
        /// <value>Variable: Zaliczka_17</value>
        /// <returns>Variable: Zaliczka_17</returns>
        public decimal Zaliczka_17 { get => zaliczka17; set => zaliczka17 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_18
        /// </summary>
        /// <value>Variable: Zaliczka_18</value>
        /// <returns>Variable: Zaliczka_18</returns>
        public decimal Zaliczka_18 { get => zaliczka18; set => zaliczka18 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_19
        /// </summary>
        /// <value>Variable: Zaliczka_19</value>
        /// <returns>Variable: Zaliczka_19</returns>
        public decimal Zaliczka_19 { get => zaliczka19; set => zaliczka19 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_20
        /// </summary>
        /// <value>Variable: Zaliczka_20</value>
        /// <returns>Variable: Zaliczka_20</returns>
        public decimal Zaliczka_20 { get => zaliczka20; set => zaliczka20 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_21
        /// </summary>
        /// <value>Variable: Zaliczka_21</value>
        /// <returns>Variable: Zaliczka_21</returns>
        public decimal Zaliczka_21 { get => zaliczka21; set => zaliczka21 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_22
        /// </summary>
        /// <value>Variable: Zaliczka_22</value>
        /// <returns>Variable: Zaliczka_22</returns>
        public decimal Zaliczka_22 { get => zaliczka22; set => zaliczka22 = value; }

        /// <summary>
        /// Getter/setter for variable: Zaliczka_23
        /// </summary>
        /// <value>Variable: Zaliczka_23</value>
        /// <returns>Variable: Zaliczka_23</returns>
        public decimal Zaliczka_23 { get => zaliczka23; set => zaliczka23 = value; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public Zaliczki_Miesieczne()
        {

        }
    }
}
