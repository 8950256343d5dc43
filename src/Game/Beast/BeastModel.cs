/*
 * State of one board square in the beast game: its grid position, side colour, animal, and the
 * front, empty, selected and dead flags. Helpers turn the colour and the animal into Chinese
 * display text.
 */
namespace Game.Beast
{
    /// <summary>
    /// 每个块儿的属性
    /// </summary>
    public class BeastModel
    {
        /// <summary>
        /// Row and Col stay at -1 until a position is assigned.
        /// </summary>
        public int Row = -1;
        public int Col = -1;
        public ColorType colorType;
        public AnimalType animalType;
        public bool front;
        public bool empty;
        public bool selected;
        private bool _isDead = false;

        public bool IsDead
        {
            get { return _isDead; }
            set { _isDead = value; }
        }

        public BeastModel()
        {
            IsDead = false;
        }
        /// <summary>
        /// Copy constructor that copies every field one by one, so changing the copy leaves the
        /// source untouched. The source must not be null.
        /// </summary>
        public BeastModel(BeastModel model)
        {
            colorType = model.colorType;
            animalType = model.animalType;
            front = model.front;
            empty = model.empty;
            selected = model.selected;
            _isDead = model.IsDead;
            Row = model.Row;
            Col = model.Col;
        }

        public string Color()
        {
            // Any colour other than Red yields the blue label.
            return colorType == ColorType.Red ? "红方" : "蓝方";
        }

        public string Name()
        {
            switch (animalType)
            {
                case AnimalType.Mouse:
                    return "鼠";
                case AnimalType.Cat:
                    return "猫";
                case AnimalType.Dog:
                    return "狗";
                case AnimalType.Wolf:
                    return "狼";
                case AnimalType.Leopard:
                    return "豹";
                case AnimalType.Tiger:
                    return "虎";
                case AnimalType.Lion:
                    return "狮";
                case AnimalType.Elephant:
                    return "象";
            }

            // An animalType outside the eight cases gives an empty string.
            return "";
        }
    }
}
