using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Plaid
{
    /// <summary>
    /// Collects coloured points or lines in screen pixels, (0,0) top left, and draws them on End
    /// over what is already drawn. A vertex at whole (x, y) lights pixel (x, y).
    /// </summary>
    public class PrimitiveBatch
    {
        private GraphicsDevice device;
        private BasicEffect effect;
        private PrimitiveType primitiveType;
        private List<VertexPositionColor> vertices = new List<VertexPositionColor>();

        public PrimitiveBatch(GraphicsDevice device)
        {
            this.device = device;
            effect = new BasicEffect(device);
            effect.VertexColorEnabled = true;
        }

        public void Begin(PrimitiveType primitiveType)
        {
            this.primitiveType = primitiveType;
            vertices.Clear();
        }

        /// <summary>
        /// Pixel centres lie at +0.5, so the vertex is moved onto the centre of its pixel.
        /// </summary>
        public void AddVertex(Vector2 position, Color color)
        {
            vertices.Add(new VertexPositionColor(new Vector3(position.X + 0.5f, position.Y + 0.5f, 0), color));
        }

        public void End()
        {
            int primitiveCount = (primitiveType == PrimitiveType.LineList) ? vertices.Count / 2 : vertices.Count;
            if (primitiveCount == 0)
            {
                return;
            }
            Viewport view = device.Viewport;
            effect.Projection = Matrix.CreateOrthographicOffCenter(0, view.Width, view.Height, 0, 0, 1);
            effect.CurrentTechnique.Passes[0].Apply();
            device.DrawUserPrimitives(primitiveType, vertices.ToArray(), 0, primitiveCount);
        }
    }
}
