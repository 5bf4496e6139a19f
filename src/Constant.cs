/// <summary>
/// Shared tags and the resource paths of the pooled prefabs.
/// </summary>
public static class Constant
{
    public static class Tag
    {
        public const string Enemy = "enemy";
    }

    public static class PrefabPath
    {
        public static string Enemy(int id)
        {
            return "Prefabs/Enemy/" + id;
        }

        /// <summary>
        /// Joins the three numbers with underscores: Tower(1, 2, 1) gives "Prefabs/Tower/1_2_1".
        /// Level registers each prefab under this path, and the shops load it back by the same
        /// path.
        /// </summary>
        public static string Tower(int id, int level, int branch)
        {
            return "Prefabs/Tower/" + id + "_" + level + "_" + branch;
        }

        public static string Item(int id)
        {
            return "Prefabs/Item/" + id;
        }

        public static string Status(int id)
        {
            return "Prefabs/Status/" + id;
        }

        public static string Explosion(int id)
        {
            // Level registers only id 0 under this path.
            return "Prefabs/Explosion/" + id;
        }
    }
}
