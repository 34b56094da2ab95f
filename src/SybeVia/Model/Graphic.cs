using System.Collections.Generic;
using SybeVia.DrawObjects;

namespace SybeVia.Model
{
    /// <summary>
    /// The drawings of one picture, in drawing order (the last one is on top).
    /// </summary>
    public class Graphic
    {
        public List<DrawObject> GrapList = new List<DrawObject>();
    }
}
