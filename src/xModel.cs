/*
 * Loads one model and draws it at pos with the inherited orientation 単位行列, optionally with an
 * extra tilt or an ambient colour. Each public draw builds a world matrix and passes it to
 * DrawModel, which sets world, view and projection on every BasicEffect of each mesh before
 * drawing that mesh. Initialize must run first, because m_Model is otherwise null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace torbelix
{
    /// <summary>
    /// A model loaded from a .x file and drawn at pos with 単位行列.
    /// </summary>
    class xModel : 基本Model
    {
        Model m_Model;

        /// <summary>モデルを読み込む。もう一度呼ぶと置き換わる</summary>
        public void Initialize(ContentManager content, string assetName)
        {
            m_Model = content.Load<Model>(assetName);
        }

        public void Draw(GraphicsDeviceManager graphics, Matrix view, Matrix proj)
        {
            DrawModel(単位行列 * Matrix.CreateTranslation(pos), view, proj, null);
        }

        /// <summary>アンビエント色を指定して描画</summary>
        public void Drawアンビエント(GraphicsDeviceManager graphics, Matrix view, Matrix proj, Vector3 ambient)
        {
            DrawModel(単位行列 * Matrix.CreateTranslation(pos), view, proj, ambient);
        }

        /// <summary>歩行unit: 操作 is a tilt about the unit's own axes, given in world space.</summary>
        public void Draw歩行unit(GraphicsDeviceManager graphics, Matrix 操作, Matrix view, Matrix proj)
        {
            // The tilt is applied after the model's own orientation and before the translation, so
            // it turns the model about its position rather than about the world origin.
            DrawModel(単位行列 * 操作 * Matrix.CreateTranslation(pos), view, proj, null);
        }

        void DrawModel(Matrix world, Matrix view, Matrix proj, Vector3? ambient)
        {
            foreach (ModelMesh mesh in m_Model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = world;
                    effect.View = view;
                    effect.Projection = proj;
                    // With no ambient, the effect keeps its previous AmbientLightColor, including
                    // one set by an earlier Drawアンビエント, because the same effects stay on the
                    // model.
                    if (ambient.HasValue)
                    {
                        effect.AmbientLightColor = ambient.Value;
                    }
                }
                mesh.Draw();
            }
        }
    }
}
