/*
 * Holds a fixed table of 21 Group rows and exposes the selected row as display strings. Setting
 * Index truncates and clamps it to a valid row, then calls Refresh. Refresh copies that row's
 * name, short name, number and density (or its Extra text when that is non-empty) into properties
 * that only this class can set. The constructor fills the table and shows row 0 at once.
 */
using Uno;
using Uno.Scenes;
using Uno.Designer;


using Uno.Platform;

namespace Untitled
{
    public class GroupController : Node
    {
        /// <summary>
        /// Filled once in the constructor; Index picks rows by position, so the order of entries
        /// matters.
        /// </summary>
        Group[] groups;

        /// <summary>
        /// Stores the raw value last written; only the truncated and clamped integer reaches
        /// Refresh.
        /// </summary>
        private float _index;
        public float Index
        {
            set {
                _index = value;

                // Example: 30.7 truncates to 30 and clamps to 20, the last of the 21 rows; -2.5
                // truncates to -2 and clamps to 0.
                int i = Uno.Math.Clamp((int)value, 0, groups.Length - 1);

                if (i != -1)
                    Refresh(i);

            }
        }

        private string _Name;

        public string Name
        {
          get { return _Name; }
          private set { _Name = value; }
        }

        private string _Short;

        public string Short
        {
          get { return _Short; }
          private set { _Short = value; }
        }

        /// <summary>
        /// Number and Density are strings because Refresh formats the row's values with ToString.
        /// </summary>
        private string _Number;

        public string Number
        {
          get { return _Number; }
          private set { _Number = value; }
        }

        private string _Density;

        public string Density
        {
          get { return _Density; }
          private set { _Density = value; }
        }

        /// <summary>
        /// Only stored; Refresh does not touch it.
        /// </summary>
        [Color]
        private Float4 _Color;
        [Color]
        public Float4 Color {
            get { return _Color; }
            set { _Color = value; }
        }

        /// <summary>
        /// The index must lie inside the table; Index guarantees this by clamping and the
        /// constructor by passing 0.
        /// </summary>
        void Refresh(int index)
        {
            Group g = groups[index];

            Name = g.Name;
            Short = g.ShortName;
            Number = g.Number.ToString();
            Density = g.Density.ToString();
            // A non-empty Extra overrides the formatted density; for example, the fifth row shows
            // its Extra text instead of 6.91.
            if (g.Extra != "") Density = g.Extra;
        }

        public GroupController()
        {
            // Index 0 is the first entry and index 20 is the last.
            groups = new Group[]{
              new Group(
                "Ephidrena",
                "Ep",
                112,
                13.37f,
                ""
              ),
              new Group(
                "BitFlavour",
                "Bf",
                314,
                6.183f,
                ""
              ),

              new Group(
                "Excess",
                "Ec",
                33,
                65.537f,
                ""
              ),
              new Group(
                "Lorsara",
                "Ou",
                42,
                28f,
                ""
              ),
              new Group(
                "Gammel Opland",
                "Hæ",
                88,
                6.91f,
                "af 1891"
              ),
              new Group(
                "Kvasigen",
                "Kg",
                92,
                1.63f,
                ""
              ),
              new Group(
                "Darklite",
                "Dl",
                13,
                3.8f,
                ""
              ),
              new Group(
                "Spaceballs",
                "Sb",
                69,
                313.37f,
                ""
              ),
              new Group(
                "PlayPsyCo",
                "Pp",
                113,
                20.48f,
                ""
              ),
              new Group(
                "Boozoholics",
                "Bh",
                49,
                40.96f,
                ""
              ),
              new Group(
                "Youth Uprising",
                "Yu",
                18,
                65.536f,
                ""
              ),
              new Group(
                "TRBL",
                "Tl",
                67,
                327.67f,
                ""
              ),
              new Group(
                "HomoTronics",
                "Ho",
                117,
                69.6969f,
                ""
              ),
              new Group(
                "ZOMGTronics",
                "Mo",
                118,
                69.6969f,
                ""
              ),
              new Group(
                "SceneSat",
                "Ss",
                89,
                114.818f,
                ""
              ),
              new Group(
                "Hullkort Masters",
                "Hm",
                90,
                128.011f,
                ""
              ),
              new Group(
                "License",
                "Lc",
                44,
                1.88f,
                ""
              ),
              new Group(
                "Bored Coders",
                "Ba",
                36,
                32.767f,
                "Association"
              ),
              new Group(
                "PiXiD",
                "Px",
                2,
                255.999f,
                ""
              ),
              new Group(
                "Odd",
                "Od",
                -4,
                1.01f,
                ""
              ),
              new Group(
                "The Gathering",
                "<3",
                2014,
                13.37f,
                ""
              ),
          };

          _index = 0;


          // Fills the four strings now so they are not null before Index is first written.
          Refresh((int)_index);
      }
    }
}
