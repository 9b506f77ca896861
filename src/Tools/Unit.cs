namespace Tools.Unit
{
    /// <summary>
    /// Small helpers shared by the missions.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Seconds as "mm:ss"; 75 gives "01:15", below 0 gives "00:00".
        /// </summary>
        public static string getBombTime(int seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }

        /// <summary>
        /// True when the point (x, y) lies inside the box whose lower left corner is (left, bottom).
        /// </summary>
        public static bool isCollision(float x, float y, float left, float bottom, float width, float height)
        {
            return x >= left && x <= left + width && y >= bottom && y <= bottom + height;
        }
    }
}
