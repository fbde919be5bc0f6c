using System;
using System.Drawing;

using Skyhook.Messages;
using Skyhook.Graphics.Resources;
using Skyhook.Graphics.Core.Commands;
using Skyhook.Graphics.Core.Drawers;
using Font = Skyhook.Graphics.Resources.Font;

namespace Skyhook.Graphics.Core
{
	/// <summary>
	/// Builds display commands from pooled instances and sends them over the connected channel;
	/// nothing is applied here, the worker thread executes them later.
	/// </summary>
	internal class DisplayOperator
	{
		protected FrameData Data;
		protected DisplayCommandsCache Commands;
		protected MessageChannel<DisplayCommand> Messages { get; private set; }
		
		/// <summary>
		/// Copied into every create command at send time, so a change only affects commands built
		/// afterwards.
		/// </summary>
		protected bool Synced;
		
		public DisplayOperator(FrameData data, DisplayCommandsCache cache)
		{
			Data = data;
			Commands = cache;
		}
		
		/// <summary>
		/// Must be called before any command method; until then Messages is null and Send will
		/// throw.
		/// </summary>
		public virtual void ConnectToChannel(MessageChannel<DisplayCommand> channel)
		{
			Messages = channel;
		}
		
		/// <summary>
		/// Static sprites get no UID, so they cannot be addressed later by Put, Hide or Delete.
		/// </summary>
		public void CreateSpriteStatic(SpriteList spritelist, Point position, int layer, int block, int frame)
		{
			// Commands come from the cache rather than new, so every field a handler reads must be
			// set here, including ones a previous use may have left behind.
			DisplayCommandCreateSprite movementcommand = Commands.New<DisplayCommandCreateSprite>();
			movementcommand.Data = Data;
			movementcommand.Constructor = DisplayFactory.CreateSpriteStatic;
			movementcommand.SpriteList = spritelist;
			movementcommand.Position = position;
			movementcommand.Layer = layer;
			movementcommand.FrameBlock = block;
			movementcommand.Frame = frame;
			movementcommand.Synced = Synced;
			Send(movementcommand);
		}
		
		/// <summary>
		/// The uid is the key later commands use to reach this sprite; the same uid must be passed
		/// to DeleteSprite, not DeleteAnimation.
		/// </summary>
		public void CreateSprite(int uid, SpriteList spritelist, Point position, int layer, int block, int frame)
		{
			DisplayCommandCreateSprite movementcommand = Commands.New<DisplayCommandCreateSprite>();
			movementcommand.UID = uid;
			movementcommand.Data = Data;
			movementcommand.Constructor = DisplayFactory.CreateSprite;
			movementcommand.SpriteList = spritelist;
			movementcommand.Position = position;
			movementcommand.Layer = layer;
			movementcommand.FrameBlock = block;
			movementcommand.Frame = frame;
			movementcommand.Synced = Synced;
			Send(movementcommand);
		}
		
		/// <summary>
		/// Same command type as CreateSprite; only the constructor delegate differs, so the
		/// matching destructor is DeleteAnimation.
		/// </summary>
		public void CreateAnimation(int uid, SpriteList spritelist, Point position, int layer, int block, int frame)
		{
			DisplayCommandCreateSprite movementcommand = Commands.New<DisplayCommandCreateSprite>();
			movementcommand.UID = uid;
			movementcommand.Data = Data;
			movementcommand.Constructor = DisplayFactory.CreateSpriteAnimated;
			movementcommand.SpriteList = spritelist;
			movementcommand.Position = position;
			movementcommand.Layer = layer;
			movementcommand.FrameBlock = block;
			movementcommand.Frame = frame;
			movementcommand.Synced = Synced;
			Send(movementcommand);
		}
		
		/// <summary>
		/// Takes no UID, so the animation cannot be stopped or moved by later commands.
		/// </summary>
		public void CreateAnimationOnce(SpriteList spritelist, Point position, int layer, int block, FrameAnimationInfo info)
		{
			DisplayCommandCreateAnimationOnce movementcommand = Commands.New<DisplayCommandCreateAnimationOnce>();
			movementcommand.Data = Data;
			movementcommand.SpriteList = spritelist;
			movementcommand.Position = position;
			movementcommand.Layer = layer;
			movementcommand.FrameBlock = block;
			movementcommand.Info = info;
			movementcommand.Synced = Synced;
			Send(movementcommand);
		}
		
		public void CreateText(int uid, Font font, Point position, int layer, string content)
		{
			DisplayCommandCreateText movementcommand = Commands.New<DisplayCommandCreateText>();
			movementcommand.UID = uid;
			movementcommand.Data = Data;
			movementcommand.Constructor = DisplayFactory.CreateText;
			movementcommand.Font = font;
			movementcommand.Position = position;
			movementcommand.Layer = layer;
			// Content is copied into the command's own buffer instead of keeping the caller's
			// string, since the command runs later on another thread.
			movementcommand.Content.Replace(content);
			movementcommand.Synced = Synced;
			Send(movementcommand);
		}
		
		public void CreateBar(int uid, Bar bar, Point position, int layer, int width)
		{
			DisplayCommandCreateBar movementcommand = Commands.New<DisplayCommandCreateBar>();
			movementcommand.UID = uid;
			movementcommand.Data = Data;
			movementcommand.Constructor = DisplayFactory.CreateBar;
			movementcommand.Bar = bar;
			movementcommand.Position = position;
			movementcommand.Layer = layer;
			movementcommand.Width = width;
			movementcommand.Synced = Synced;
			Send(movementcommand);			
		}
		
		public void CreateLine(int uid, int color, Point position, Point endposition, int layer)
		{
			DisplayCommandCreateLine movementcommand = Commands.New<DisplayCommandCreateLine>();
			movementcommand.UID = uid;
			movementcommand.Data = Data;
			movementcommand.Constructor = DisplayFactory.CreateLine;
			movementcommand.Color = color;
			movementcommand.Position = position;
			movementcommand.EndPosition = endposition;
			movementcommand.Layer = layer;
			movementcommand.Synced = Synced;
			Send(movementcommand);			
		}
		
		public void CreateLineStatic(int color, Point position, Point endposition, int layer)
		{
			DisplayCommandCreateLine movementcommand = Commands.New<DisplayCommandCreateLine>();
			movementcommand.Data = Data;
			movementcommand.Constructor = DisplayFactory.CreateLineStatic;
			movementcommand.Color = color;
			movementcommand.Position = position;
			movementcommand.EndPosition = endposition;
			movementcommand.Layer = layer;
			movementcommand.Synced = Synced;
			Send(movementcommand);			
		}
		
		/// <summary>
		/// The meaning of v1 to v4 is left to the filter; they are passed through unchanged.
		/// </summary>
		public void CreateBrightnessFilterStatic(BrightnessFilter filter, Point position, int layer, byte v1, byte v2, byte v3, byte v4)
		{
			DisplayCommandCreateBrightnessFilter movementcommand = Commands.New<DisplayCommandCreateBrightnessFilter>();
			movementcommand.Data = Data;
			movementcommand.Constructor = DisplayFactory.CreateBrightnessFilterStatic;
			movementcommand.Filter = filter;
			movementcommand.Position = position;
			movementcommand.Layer = layer;
			movementcommand.V1 = v1;
			movementcommand.V2 = v2;
			movementcommand.V3 = v3;
			movementcommand.V4 = v4;
			movementcommand.Synced = Synced;
			Send(movementcommand);			
		}
	
		/// <summary>
		/// Delete commands do not carry Synced, unlike the create commands above.
		/// </summary>
		public void DeleteSprite(int uid)
		{
			DisplayCommandDelete deleteknowncommand = Commands.New<DisplayCommandDelete>();
			deleteknowncommand.Data = Data;
			deleteknowncommand.UID = uid;
			deleteknowncommand.Destructor = DisplayFactory.DeleteSprite;
			Send(deleteknowncommand);
		}
		
		public void DeleteAnimation(int uid)
		{
			DisplayCommandDelete deleteknowncommand = Commands.New<DisplayCommandDelete>();
			deleteknowncommand.Data = Data;
			deleteknowncommand.UID = uid;
			deleteknowncommand.Destructor = DisplayFactory.DeleteSpriteAnimated;
			Send(deleteknowncommand);
		}
		
		public void DeleteText(int uid)
		{
			DisplayCommandDelete deleteknowncommand = Commands.New<DisplayCommandDelete>();
			deleteknowncommand.Data = Data;
			deleteknowncommand.UID = uid;
			deleteknowncommand.Destructor = DisplayFactory.DeleteText;
			Send(deleteknowncommand);
		}
		
		public void DeleteBar(int uid)
		{
			DisplayCommandDelete deleteknowncommand = Commands.New<DisplayCommandDelete>();
			deleteknowncommand.Data = Data;
			deleteknowncommand.UID = uid;
			deleteknowncommand.Destructor = DisplayFactory.DeleteBar;
			Send(deleteknowncommand);
		}
		
		public void DeleteLine(int uid)
		{
			DisplayCommandDelete deleteknowncommand = Commands.New<DisplayCommandDelete>();
			deleteknowncommand.Data = Data;
			deleteknowncommand.UID = uid;
			deleteknowncommand.Destructor = DisplayFactory.DeleteLine;
			Send(deleteknowncommand);			
		}
		
		/// <summary>
		/// type selects which controller registry the uid is looked up in, so it must match the
		/// kind of object created with that uid.
		/// </summary>
		public void Show(int uid, int type)
		{
			DisplayCommandShow showknowncommand = Commands.New<DisplayCommandShow>();
			showknowncommand.Data = Data;
			showknowncommand.UID = uid;
			showknowncommand.Type = type;
			Send(showknowncommand);
		}
		
		public void Hide(int uid, int type)
		{
			DisplayCommandHide hideknowncommand = Commands.New<DisplayCommandHide>();
			hideknowncommand.Data = Data;
			hideknowncommand.UID = uid;
			hideknowncommand.Type = type;
			Send(hideknowncommand);
		}
		
		public void Put(int uid, int type, Point position)
		{
			DisplayCommandPut putknowncommand = Commands.New<DisplayCommandPut>();
			putknowncommand.Data = Data;
			putknowncommand.UID = uid;
			putknowncommand.Type = type;
			putknowncommand.Position = position;
			Send(putknowncommand);
		}
		
		public void Depth(int uid, int type, float depth)
		{
			DisplayCommandDepth depthknowncommand = Commands.New<DisplayCommandDepth>();
			depthknowncommand.Data = Data;
			depthknowncommand.UID = uid;
			depthknowncommand.Type = type;
			depthknowncommand.Depth = depth;
			Send(depthknowncommand);
		}
		
		public void SpriteFrame(int uid, int type, int frame)
		{
			DisplayCommandFrame frameknowncommand = Commands.New<DisplayCommandFrame>();
			frameknowncommand.Data = Data;
			frameknowncommand.UID = uid;
			frameknowncommand.Type = type;
			frameknowncommand.Frame = frame;
			Send(frameknowncommand);			
		}
		
		public void SpriteBlock(int uid, int type, int block)
		{
			DisplayCommandBlock blockknowncommand = Commands.New<DisplayCommandBlock>();
			blockknowncommand.Data = Data;
			blockknowncommand.UID = uid;
			blockknowncommand.Type = type;
			blockknowncommand.Block = block;
			Send(blockknowncommand);			
		}
				
		/// <summary>
		/// Copies the dynamic string now; later edits by the caller do not reach the queued
		/// command.
		/// </summary>
		public void TextContent(int uid, Texts.DynamicString content)
		{
			DisplayCommandContent contentknowncommand = Commands.New<DisplayCommandContent>();
			contentknowncommand.Data = Data;
			contentknowncommand.UID = uid;
			contentknowncommand.Content.Replace(content);
			Send(contentknowncommand);	
		}
		
		public void AnimationStartFrame(int uid, FrameAnimationInfo animation)
		{
			DisplayCommandStartFrameAnimation startaniamtionknowncommand = Commands.New<DisplayCommandStartFrameAnimation>();
			startaniamtionknowncommand.Data = Data;
			startaniamtionknowncommand.UID = uid;
			startaniamtionknowncommand.Info = animation;
			Send(startaniamtionknowncommand);		
		}
		
		public void AnimationStartFrameSync(int uid, FrameAnimationInfo animation)
		{
			DisplayCommandStartFrameAnimationSync startaniamtionknowncommand = Commands.New<DisplayCommandStartFrameAnimationSync>();
			startaniamtionknowncommand.Data = Data;
			startaniamtionknowncommand.UID = uid;
			startaniamtionknowncommand.Info = animation;
			Send(startaniamtionknowncommand);		
		}
		
		public void AnimationStop(int uid)
		{
			DisplayCommandStopAnimations stopaniamtionknowncommand = Commands.New<DisplayCommandStopAnimations>();
			stopaniamtionknowncommand.Data = Data;
			stopaniamtionknowncommand.UID = uid;
			Send(stopaniamtionknowncommand);			
		}
		
		public void BarWidth(int uid, int width)
		{
			DisplayCommandBarWidth widthknowncommand = Commands.New<DisplayCommandBarWidth>();
			widthknowncommand.Data = Data;
			widthknowncommand.UID = uid;
			widthknowncommand.Width = width;
			Send(widthknowncommand);
		}
		
		public void LineColor(int uid, int color)
		{
			DisplayCommandLineColor widthknowncommand = Commands.New<DisplayCommandLineColor>();
			widthknowncommand.Data = Data;
			widthknowncommand.UID = uid;
			widthknowncommand.Color = color;
			Send(widthknowncommand);
		}
		
		public void LineEndPosition(int uid, Point endposition)
		{
			DisplayCommandLineEndPosition endpositionknowncommand = Commands.New<DisplayCommandLineEndPosition>();
			endpositionknowncommand.Data = Data;
			endpositionknowncommand.UID = uid;
			endpositionknowncommand.EndPosition = endposition;
			Send(endpositionknowncommand);
		}
		
		/// <summary>
		/// Virtual so a derived operator can intercept or redirect commands before they reach the
		/// channel.
		/// </summary>
		protected virtual void Send(DisplayCommand command)
		{
			Messages.Send(command);
		}
	}
}
