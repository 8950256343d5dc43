namespace Game.Gobang
{
    /// <summary>
    /// 圆：
    /// 描述：棋子圆    
    /// </summary>		
    public class Circle
    {  
        /// <summary>
        /// The class has no fields or members beyond this empty constructor.
        /// </summary>
        public Circle() 
        {
        }
    }
}
