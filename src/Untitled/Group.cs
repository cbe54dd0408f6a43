/*
 * Plain record for one row of the table in GroupController: a name, a short name, a number, a
 * density and an extra text. The constructor copies each argument into its property. When Extra is
 * non-empty, GroupController shows it in place of the formatted density.
 */
using Uno;

namespace Untitled
{
    public class Group
    {
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _ShortName;

        public string ShortName
        {
            get { return _ShortName; }
            set { _ShortName = value; }
        }

        private int _Number;

        public int Number
        {
            get { return _Number; }
            set { _Number = value; }
        }

        private float _Density;

        public float Density
        {
            get { return _Density; }
            set { _Density = value; }
        }

        private string _Extra;

        public string Extra
        {
            get { return _Extra; }
            set { _Extra = value; }
        }

        /// <summary>
        /// The dens argument becomes Density and extra becomes Extra; pass an empty string for
        /// extra to have the density displayed.
        /// </summary>
        public Group(string name, string shortname, int number, float dens, string extra)
        {
            this.Name = name;
            this.ShortName = shortname;
            this.Number = number;
            this.Density = dens;

            this.Extra = extra;
        }


    }
}
