namespace Planet.Model.Map.Block.Data
{
    using Atlas;

    /// <summary>
    /// Класс блока дроппера.
    /// </summary>
    public class DropperBlock : DispenserBlock
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DropperBlock"/>.
        /// </summary>
        /// <param name="id">Id блока.</param>
        public DropperBlock(byte id) : base(id)
        {
        }

        /// <inheritdoc />
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // The base registers every dispenser texture first; only the front and front-top
            // textures are then replaced, so the order matters.
            base.RegisterTexture(atlasResources);
            this.TextureFront = atlasResources.GetBlockTextureRect("dropper_front");
            this.TextureFrontTop = atlasResources.GetBlockTextureRect("dropper_top");
        }
    }
}
