/*
 * Builds display commands and sends them over a message channel rather than changing display state
 * directly. Each public method takes a command object of the right type from the shared
 * DisplayCommandsCache through New<T>(), fills it with the shared FrameData, the target UID where
 * there is one, and the call's arguments, then passes it to Send. Create and delete commands also
 * carry a DisplayFactory delegate that names the operation to perform. ConnectToChannel must run
 * before any command method, because Send uses Messages and Messages stays null until then. Send
 * and ConnectToChannel are virtual, so a derived operator can reroute or intercept every command.
 */
using System;
using System.Drawing;

using Skyhook.Messages;
using Skyhook.Graphics.Resources;
using Skyhook.Graphics.Core.Commands;
using Skyhook.Graphics.Core.Drawers;
using Font = Skyhook.Graphics.Resources.Font;

namespace Skyhook.Graphics.Core
{
	internal class DisplayOperator
	{
		/// <summary>
		/// Shared frame state attached to every command built here.
		/// </summary>
		protected FrameData Data;
		/// <summary>
		/// Pool that supplies every command object this class sends.
		/// </summary>
		protected DisplayCommandsCache Commands;
		/// <summary>
		/// Assigned only through ConnectToChannel and null until then.
		/// </summary>
		protected MessageChannel<DisplayCommand> Messages { get; private set; }
		
		/// <summary>
		/// Copied into each create command and into no other kind; nothing in this class assigns
		/// it, so it stays false unless a derived class sets it.
		/// </summary>
		protected bool Synced;
		
		public DisplayOperator(FrameData data, DisplayCommandsCache cache)
		{
			Data = data;
			Commands = cache;
		}
		
		public virtual void ConnectToChannel(MessageChannel<DisplayCommand> channel)
		{
			Messages = channel;
		}
		
		/// <summary>
		/// Works like CreateSprite with the static constructor, but it never sets a UID, so the
		/// caller gets no handle to pass to the UID-based methods below.
		/// </summary>
		public void CreateSpriteStatic(SpriteList spritelist, Point position, int layer, int block, int frame)
		{
			DisplayCommandCreateSprite createcommand = Commands.New<DisplayCommandCreateSprite>();
			createcommand.Data = Data;
			createcommand.Constructor = DisplayFactory.CreateSpriteStatic;
			createcommand.SpriteList = spritelist;
			createcommand.Position = position;
			createcommand.Layer = layer;
			createcommand.FrameBlock = block;
			createcommand.Frame = frame;
			createcommand.Synced = Synced;
			Send(createcommand);
		}
		
		/// <summary>
		/// Block and frame choose the frame first shown. The UID is supplied by the caller and is
		/// later passed to DeleteSprite, Show, Put and the other UID-based methods.
		/// </summary>
		public void CreateSprite(int uid, SpriteList spritelist, Point position, int layer, int block, int frame)
		{
			DisplayCommandCreateSprite createcommand = Commands.New<DisplayCommandCreateSprite>();
			createcommand.UID = uid;
			createcommand.Data = Data;
			createcommand.Constructor = DisplayFactory.CreateSprite;
			createcommand.SpriteList = spritelist;
			createcommand.Position = position;
			createcommand.Layer = layer;
			createcommand.FrameBlock = block;
			createcommand.Frame = frame;
			createcommand.Synced = Synced;
			Send(createcommand);
		}
		
		/// <summary>
		/// Identical to CreateSprite except for the constructor delegate, which is the
		/// animated-sprite one.
		/// </summary>
		public void CreateAnimation(int uid, SpriteList spritelist, Point position, int layer, int block, int frame)
		{
			DisplayCommandCreateSprite createcommand = Commands.New<DisplayCommandCreateSprite>();
			createcommand.UID = uid;
			createcommand.Data = Data;
			createcommand.Constructor = DisplayFactory.CreateSpriteAnimated;
			createcommand.SpriteList = spritelist;
			createcommand.Position = position;
			createcommand.Layer = layer;
			createcommand.FrameBlock = block;
			createcommand.Frame = frame;
			createcommand.Synced = Synced;
			Send(createcommand);
		}
		
		/// <summary>
		/// Sets no UID and no constructor. In place of a start frame it carries a
		/// FrameAnimationInfo.
		/// </summary>
		public void CreateAnimationOnce(SpriteList spritelist, Point position, int layer, int block, FrameAnimationInfo info)
		{
			DisplayCommandCreateAnimationOnce createcommand = Commands.New<DisplayCommandCreateAnimationOnce>();
			createcommand.Data = Data;
			createcommand.SpriteList = spritelist;
			createcommand.Position = position;
			createcommand.Layer = layer;
			createcommand.FrameBlock = block;
			createcommand.Info = info;
			createcommand.Synced = Synced;
			Send(createcommand);
		}
		
		/// <summary>
		/// The text is written into the command's existing Content object through Replace instead
		/// of being assigned as a string reference.
		/// </summary>
		public void CreateText(int uid, Font font, Point position, int layer, string content)
		{
			DisplayCommandCreateText createcommand = Commands.New<DisplayCommandCreateText>();
			createcommand.UID = uid;
			createcommand.Data = Data;
			createcommand.Constructor = DisplayFactory.CreateText;
			createcommand.Font = font;
			createcommand.Position = position;
			createcommand.Layer = layer;
			createcommand.Content.Replace(content);
			createcommand.Synced = Synced;
			Send(createcommand);
		}
		
		/// <summary>
		/// Width is passed on unchanged; BarWidth can change it later by UID.
		/// </summary>
		public void CreateBar(int uid, Bar bar, Point position, int layer, int width)
		{
			DisplayCommandCreateBar createcommand = Commands.New<DisplayCommandCreateBar>();
			createcommand.UID = uid;
			createcommand.Data = Data;
			createcommand.Constructor = DisplayFactory.CreateBar;
			createcommand.Bar = bar;
			createcommand.Position = position;
			createcommand.Layer = layer;
			createcommand.Width = width;
			createcommand.Synced = Synced;
			Send(createcommand);			
		}
		
		/// <summary>
		/// Position is the start point and EndPosition the end point; color is a packed int.
		/// LineColor and LineEndPosition can change them later.
		/// </summary>
		public void CreateLine(int uid, int color, Point position, Point endposition, int layer)
		{
			DisplayCommandCreateLine createcommand = Commands.New<DisplayCommandCreateLine>();
			createcommand.UID = uid;
			createcommand.Data = Data;
			createcommand.Constructor = DisplayFactory.CreateLine;
			createcommand.Color = color;
			createcommand.Position = position;
			createcommand.EndPosition = endposition;
			createcommand.Layer = layer;
			createcommand.Synced = Synced;
			Send(createcommand);			
		}
		
		/// <summary>
		/// Static variant of CreateLine: no UID is set, so the line cannot be targeted later
		/// through this class.
		/// </summary>
		public void CreateLineStatic(int color, Point position, Point endposition, int layer)
		{
			DisplayCommandCreateLine createcommand = Commands.New<DisplayCommandCreateLine>();
			createcommand.Data = Data;
			createcommand.Constructor = DisplayFactory.CreateLineStatic;
			createcommand.Color = color;
			createcommand.Position = position;
			createcommand.EndPosition = endposition;
			createcommand.Layer = layer;
			createcommand.Synced = Synced;
			Send(createcommand);			
		}
		
		/// <summary>
		/// The four byte values go into V1 to V4 unchanged; this class does not interpret them.
		/// </summary>
		public void CreateBrightnessFilterStatic(BrightnessFilter filter, Point position, int layer, byte v1, byte v2, byte v3, byte v4)
		{
			DisplayCommandCreateBrightnessFilter createcommand = Commands.New<DisplayCommandCreateBrightnessFilter>();
			createcommand.Data = Data;
			createcommand.Constructor = DisplayFactory.CreateBrightnessFilterStatic;
			createcommand.Filter = filter;
			createcommand.Position = position;
			createcommand.Layer = layer;
			createcommand.V1 = v1;
			createcommand.V2 = v2;
			createcommand.V3 = v3;
			createcommand.V4 = v4;
			createcommand.Synced = Synced;
			Send(createcommand);			
		}
	
		/// <summary>
		/// The delete methods build the same DisplayCommandDelete and differ only in the destructor
		/// delegate. Each one mirrors a create method, so a UID from CreateAnimation pairs with
		/// DeleteAnimation, for example. Delete commands do not copy Synced.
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
		/// Show, Hide, Put, Depth, SpriteFrame and SpriteBlock pass the type int through unchanged
		/// alongside the UID; this class does not check it.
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
		
		/// <summary>
		/// Depth is a float, unlike the int layer given at creation.
		/// </summary>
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
		/// Like CreateText, this copies the content into the command's own Content object through
		/// Replace.
		/// </summary>
		public void TextContent(int uid, Texts.DynamicString content)
		{
			DisplayCommandContent contentknowncommand = Commands.New<DisplayCommandContent>();
			contentknowncommand.Data = Data;
			contentknowncommand.UID = uid;
			contentknowncommand.Content.Replace(content);
			Send(contentknowncommand);	
		}
		
		/// <summary>
		/// AnimationStartFrame and AnimationStartFrameSync differ only in the command class they
		/// send.
		/// </summary>
		public void AnimationStartFrame(int uid, FrameAnimationInfo animation)
		{
			DisplayCommandStartFrameAnimation startanimationknowncommand = Commands.New<DisplayCommandStartFrameAnimation>();
			startanimationknowncommand.Data = Data;
			startanimationknowncommand.UID = uid;
			startanimationknowncommand.Info = animation;
			Send(startanimationknowncommand);		
		}
		
		public void AnimationStartFrameSync(int uid, FrameAnimationInfo animation)
		{
			DisplayCommandStartFrameAnimationSync startanimationknowncommand = Commands.New<DisplayCommandStartFrameAnimationSync>();
			startanimationknowncommand.Data = Data;
			startanimationknowncommand.UID = uid;
			startanimationknowncommand.Info = animation;
			Send(startanimationknowncommand);		
		}
		
		/// <summary>
		/// Only the UID is sent; no animation info is needed.
		/// </summary>
		public void AnimationStop(int uid)
		{
			DisplayCommandStopAnimations stopanimationknowncommand = Commands.New<DisplayCommandStopAnimations>();
			stopanimationknowncommand.Data = Data;
			stopanimationknowncommand.UID = uid;
			Send(stopanimationknowncommand);			
		}
		
		/// <summary>
		/// Changes the width of a bar created by CreateBar.
		/// </summary>
		public void BarWidth(int uid, int width)
		{
			DisplayCommandBarWidth widthknowncommand = Commands.New<DisplayCommandBarWidth>();
			widthknowncommand.Data = Data;
			widthknowncommand.UID = uid;
			widthknowncommand.Width = width;
			Send(widthknowncommand);
		}
		
		/// <summary>
		/// Changes the color of a line created by CreateLine.
		/// </summary>
		public void LineColor(int uid, int color)
		{
			DisplayCommandLineColor colorknowncommand = Commands.New<DisplayCommandLineColor>();
			colorknowncommand.Data = Data;
			colorknowncommand.UID = uid;
			colorknowncommand.Color = color;
			Send(colorknowncommand);
		}
		
		/// <summary>
		/// Only the end point changes; use Put to move the start position.
		/// </summary>
		public void LineEndPosition(int uid, Point endposition)
		{
			DisplayCommandLineEndPosition endpositionknowncommand = Commands.New<DisplayCommandLineEndPosition>();
			endpositionknowncommand.Data = Data;
			endpositionknowncommand.UID = uid;
			endpositionknowncommand.EndPosition = endposition;
			Send(endpositionknowncommand);
		}
		
		/// <summary>
		/// If ConnectToChannel has not been called, Messages is null and this call throws a
		/// NullReferenceException.
		/// </summary>
		protected virtual void Send(DisplayCommand command)
		{
			Messages.Send(command);
		}
	}
}
