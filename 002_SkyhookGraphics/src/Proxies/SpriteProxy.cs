/*
 * Handle for a sprite drawn from a sprite list: it remembers the current block and frame locally
 * and sends block and frame changes to the display operator only when the value differs. Counts
 * are read from the sprite list itself rather than from the display side.
 */
using System.Drawing;
using Skyhook.Graphics.Core;
using Skyhook.Graphics.Core.Commands;
using Skyhook.Graphics.Resources;

namespace Skyhook.Graphics.Proxies
{
    internal class SpriteProxy : ObjectProxy, ISprite
    {
        private SpriteList SpriteList;
        private int _Frame;
        private int _Block;

        public SpriteProxy()
        {
            Type = DisplayCommandTypes.Sprite;
        }

        public void Initialize(int uid, DisplayOperator op, SpriteList spritelist, Point position, int layer, int block, int frame)
        {
            Initialize(uid, op);
            SpriteList = spritelist;
            Position = position;
            Layer = layer;
            _Block = block;
            _Frame = frame;
        }

        /// <summary>
        /// Changing the block also resets the local frame to 0 without sending a frame command.
        /// </summary>
        public int FrameBlock
        {
            get { return _Block; }
            set
            {
                if (_Block != value)
                {
                    Operator.SpriteBlock(UID, Type, value);
                    _Block = value;
                    _Frame = 0;
                }
            }
        }

        public int Frame
        {
            get { return _Frame; }
            set
            {
                if (_Frame != value)
                {
                    Operator.SpriteFrame(UID, Type, value);
                    _Frame = value;
                }
            }
        }

        public int FrameBlocksCount => SpriteList.BlocksCount;

        /// <summary>
        /// Depends on the current block, so it changes after FrameBlock is set.
        /// </summary>
        public int FramesCount => SpriteList.GetFramesCount(_Block);
    }
}
