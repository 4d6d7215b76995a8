// Stand-in for XNA Framework 2.0: effects, BasicEffect and models; they hold what is set and draw nothing.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public class EffectPool { }

    public class Effect
    {
        internal Effect(GraphicsDevice graphicsDevice, IEnumerable<string> techniques, IEnumerable<string> parameters)
        {
            GraphicsDevice = graphicsDevice;
            Techniques = new EffectTechniqueCollection(techniques.Select(name => new EffectTechnique(name)).ToList());
            Parameters = new EffectParameterCollection(parameters.Select(name => new EffectParameter(name)).ToList());
            CurrentTechnique = Techniques.FirstOrDefault();
        }

        public GraphicsDevice GraphicsDevice { get; }
        public EffectTechniqueCollection Techniques { get; }
        public EffectParameterCollection Parameters { get; }
        public EffectTechnique CurrentTechnique { get; set; }

        /// <summary>
        /// These do nothing here; in XNA 2.0, Begin sets the device up for the current technique
        /// and End finishes it.
        /// </summary>
        public void Begin() { }
        public void End() { }
    }

    public class EffectTechnique
    {
        internal EffectTechnique(string name)
        {
            Name = name;
            // Every technique gets exactly one pass here, whatever the HLSL declares; in XNA, a
            // technique has the passes it declares.
            Passes = new EffectPassCollection(new List<EffectPass> { new EffectPass() });
        }

        public string Name { get; }
        public EffectPassCollection Passes { get; }
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }

    public class EffectParameter
    {
        object value;

        internal EffectParameter(string name) => Name = name;

        public string Name { get; }

        /// <summary>
        /// Only Matrix and float values are accepted, and they are only stored; nothing reads them
        /// or sends them to a shader.
        /// </summary>
        public void SetValue(Matrix value) => this.value = value;
        public void SetValue(float value) => this.value = value;
    }

    public sealed class EffectTechniqueCollection : ReadOnlyCollection<EffectTechnique>
    {
        internal EffectTechniqueCollection(IList<EffectTechnique> list) : base(list) { }

        // null for a name the effect does not declare.
        public EffectTechnique this[string name] => this.FirstOrDefault(t => t.Name == name);
    }

    public sealed class EffectParameterCollection : ReadOnlyCollection<EffectParameter>
    {
        internal EffectParameterCollection(IList<EffectParameter> list) : base(list) { }

        // null for a name the effect does not declare.
        public EffectParameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }

    public sealed class EffectPassCollection : ReadOnlyCollection<EffectPass>
    {
        internal EffectPassCollection(IList<EffectPass> list) : base(list) { }
    }

    public class BasicDirectionalLight
    {
        public bool Enabled { get; set; }
        public Vector3 DiffuseColor { get; set; }
        public Vector3 Direction { get; set; }
        public Vector3 SpecularColor { get; set; }
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice graphicsDevice, EffectPool effectPool)
            : base(graphicsDevice, new[] { "BasicEffect" }, new string[0]) { }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public bool TextureEnabled { get; set; }
        public Texture2D Texture { get; set; }
        public float Alpha { get; set; }
        public Vector3 DiffuseColor { get; set; }
        public Vector3 SpecularColor { get; set; }
        public float SpecularPower { get; set; }
        public Vector3 AmbientLightColor { get; set; }
        public bool VertexColorEnabled { get; set; }
        public bool LightingEnabled { get; set; }
        public BasicDirectionalLight DirectionalLight0 { get; } = new BasicDirectionalLight();
    }

    // A model file gives one mesh with one BasicEffect; no geometry is read.
    public class Model
    {
        internal Model(GraphicsDevice graphicsDevice) =>
            Meshes = new ModelMeshCollection(new List<ModelMesh> { new ModelMesh(new BasicEffect(graphicsDevice, null)) });

        public ModelMeshCollection Meshes { get; }
    }

    public class ModelMesh
    {
        internal ModelMesh(Effect effect) => Effects = new ModelEffectCollection(new List<Effect> { effect });

        public ModelEffectCollection Effects { get; }

        public void Draw() { }
    }

    public sealed class ModelMeshCollection : ReadOnlyCollection<ModelMesh>
    {
        internal ModelMeshCollection(IList<ModelMesh> list) : base(list) { }
    }

    public sealed class ModelEffectCollection : ReadOnlyCollection<Effect>
    {
        internal ModelEffectCollection(IList<Effect> list) : base(list) { }
    }
}
