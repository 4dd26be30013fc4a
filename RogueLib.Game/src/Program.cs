/*
 * Runs a tile-based dungeon viewer on SDL with OpenGL drawing. The Shell constructor sets up the
 * window, then the GL state, then loads tile maps and builds the first dungeon, after which Run
 * hands control to the SDL event loop. Key presses move the player or regenerate the dungeon, and
 * each one rebuilds the clip window, light map and visibility map. Ticks then draw from those
 * shared fields, so any change to the player, dungeon or maps shows up on the next frame.
 */
using System;
using System.Collections.Generic;
using SdlDotNet.Core;
using SdlDotNet.Input;
using SdlDotNet.Graphics;
using System.IO;
using System.Drawing;
using RogueLib.Common;
using Tao.OpenGl;
using RogueLib.Common.OpenGl;
using RogueLib.Common.Dungeon;
using RogueLib.CorridorGeneration.HuntAndKill;
using RogueLib.Common.Dungeon.Generation;
using RogueLib.RoomGeneration.Prefabs;
using RogueLib.Common.Lighting;
using RogueLib.Fov.ShadowCasting;
using RogueLib.Common.Visibility;
using RogueLib.Common.Dungeon.Tiles;
using RogueLib.Common.Directions;

namespace RogueLib.Game
{
	class Program
	{
		static void Main(string[] args)
		{
			using(Shell shell = new Shell())
			{
				shell.Run();
			}
		}
	}

	public class Shell : IDisposable
	{
		/// <summary>
		/// Visible tile grid, offset one tile from the window's top-left corner; its size also sets
		/// the clip window reach in UpdateClipRectangle.
		/// </summary>
		readonly Rectangle viewRectangle = new Rectangle(1, 1, 62, 46);
		string configPath = "config";
		string texturePath = "textures";
		TileMapCollection tileMaps;
		
		//video settings
		bool useFullScreen = false;
		Size windowSize = new Size(1024, 768);
		Size tileSize = new Size(16, 16);

		//game settings
		DungeonMap dungeon;
		DungeonGenerator dungeonGenerator;
		LightMap lightMap;
		VisibilityMap visibilityMap;
		Rectangle clipRectangle;
		Point playerLocation;

		/// <summary>
		/// Colour applied to tiles seen earlier but not visible now; 60/255 gives about 0.235 per
		/// channel.
		/// </summary>
		readonly Color fogOfWarColour = Color.FromArgb(255, 60, 60, 60);

		public Shell()
		{
			// InitializeSDL must run first: it sets the video mode with OpenGL, and the Gl calls
			// in InitializeOpenGL act on that window.
			InitializeSDL();
			InitializeOpenGL();
			InitializeGame();
		}

		public void Run()
		{
			// Blocks until Events.QuitApplication is called from Escape or the window close event.
			Events.Run();
		}

		void InitializeSDL()
		{
			Events.KeyboardDown += KeyDown;
			Events.Tick += Tick;
			Events.Quit += Quit;
			Events.Fps = 60;

			SdlDotNet.Graphics.Video.WindowIcon();
			SdlDotNet.Graphics.Video.WindowCaption = "Game Shell";
			SdlDotNet.Graphics.Video.SetVideoMode(windowSize.Width, windowSize.Height, !useFullScreen, true, useFullScreen);
		}

		void InitializeGame()
		{
			tileMaps = TileMapCollection.LoadFromFile(Path.Combine(configPath, "tilemaps.xml"));
			tileMaps.LoadTextures(texturePath);

			this.dungeonGenerator = new DungeonGenerator
			{
				MaxSize = new Size(62, 46),
				MinSize= new Size(62, 46),
				CorridorGenerator = new CorridorGenerator
				{
					ChangeDirectionModifier = 30,
					DeadEndRemovalModifier = 50,
					SparsenessModifier = 70,
				},
				RoomGenerator = new PrefabRoomGenerator
				{
					MaxNoOfRooms = 10,
					MinNoOfRooms = 5,
					MaxRoomSize = new Size(10, 10),
					MinRoomSize = new Size(4, 4),
					ChanceToPlacePrefab = 50,
					DungeonPrefabs = DungeonPrefabCollection.LoadFromFile(Path.Combine(configPath, "dungeonprefabs.xml")),
				},
				DoorGenerator = new DefaultDoorGenerator { MinDoorsPerRoom = 1, MaxDoorsPerRoom = 4, MaxDoorsPerWall = 1, MinDoorsPerWall = 1 },
			};

			GenerateDungeon();
		}

		void InitializeOpenGL()
		{
			Gl.glViewport(0, 0, windowSize.Width, windowSize.Height);
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glLoadIdentity();
			// Bottom and top are passed swapped, so y grows downward and GL units equal the pixel
			// coordinates from GetDisplayRectangle.
			Glu.gluOrtho2D(0, windowSize.Width, windowSize.Height, 0);
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();
			Gl.glEnable(Gl.GL_TEXTURE_2D);

			Gl.glClearColor(0f, 0f, 0f, 0f);

			Gl.glDisable(Gl.GL_DEPTH_TEST);
			// Only sets the blend equation; blending itself is enabled just around the player pass
			// in Draw.
			Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
		}

		public void Quit()
		{
			Events.QuitApplication();
		}

		void KeyDown(object sender, KeyboardEventArgs e)
		{
			switch(e.Key)
			{
				case Key.Keypad8:
				case Key.UpArrow:
					HandleMovement(Direction.North);
					break;
				case Key.Keypad9:
				case Key.PageUp:
					HandleMovement(Direction.Northeast);
					break;
				case Key.Keypad6:
				case Key.RightArrow:
					HandleMovement(Direction.East);
					break;
				case Key.Keypad3:
				case Key.PageDown:
					HandleMovement(Direction.Southeast);
					break;
				case Key.Keypad2:
				case Key.DownArrow:
					HandleMovement(Direction.South);
					break;
				case Key.Keypad1:
				case Key.End:
					HandleMovement(Direction.Southwest);
					break;
				case Key.Keypad4:
				case Key.LeftArrow:
					HandleMovement(Direction.West);
					break;
				case Key.Keypad7:
				case Key.Home:
					HandleMovement(Direction.Northwest);
					break;
				case Key.Space:
					GenerateDungeon();
					break;
				case Key.Escape:
					Quit();
					break;
				case Key.Keypad5: break;
				case Key.KeypadPeriod: break;
				case Key.KeypadDivide: break;
				case Key.KeypadMultiply: break;
				case Key.KeypadMinus: break;
				case Key.KeypadPlus: break;
				case Key.KeypadEnter: break;
				case Key.KeypadEquals: break;
				case Key.Insert: break;
			}

			// Runs after every key, handled or not; after Space, GenerateDungeon has already done
			// this once.
			UpdateLightingAndVisibility();
		}

		void Tick(object sender, TickEventArgs e)
		{
			// Called at the 60 fps set in InitializeSDL; each frame redraws the whole view from
			// the current maps.
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
			Gl.glLoadIdentity();

			Draw();

			Video.GLSwapBuffers();
		}

		/// <summary>
		/// Handler for the SDL quit event, such as closing the window; Escape uses the
		/// parameterless overload.
		/// </summary>
		void Quit(object sender, QuitEventArgs e)
		{
			Events.QuitApplication();
		}

		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		~Shell()
		{
			Dispose(false);
		}

		bool isDisposed;

		/// <summary>
		/// The finalizer path passes false and only sets the flag, so tileMaps is disposed only by
		/// an explicit Dispose; isDisposed stops a second call from disposing it again.
		/// </summary>
		protected virtual void Dispose(bool disposeManagedResources)
		{
			if(!isDisposed)
			{
				if(disposeManagedResources)
				{
					this.tileMaps.Dispose();
				}

				isDisposed = true;
			}
		}

		void HandleMovement(Direction direction)
		{
			Point loc = direction.ApplyTransform(this.playerLocation);

			// The player moves only when the target tile's HandleBump returns true; otherwise the
			// location stays as it was.
			if(this.dungeon[loc].HandleBump(this.dungeon, loc))
				this.playerLocation = loc;
		}

		void UpdateLightingAndVisibility()
		{
			UpdateClipRectangle();
			// A single white light of radius 4 centred on the player; attenuation is constant 1
			// plus linear 0.3.
			this.lightMap.UpdateLightMap(dungeon, new List<LightSource> {
            new LightSource {
                Location = playerLocation,
                Attenuation = new AttenuationFunction { Constant = 1.0f, Linear = 0.3f, Quadratic = 0.0f },
                Colour = Color.White, FovShape = RogueLib.Common.Fov.FovShapeType.Circular, Radius = 4
            }
        });
			// Visibility uses the new light map, so the clip window and light map must be updated
			// before this call.
			this.visibilityMap.UpdateVisibilityMap(dungeon, lightMap, playerLocation, 10);
		}

		void GenerateDungeon()
		{
			dungeon = dungeonGenerator.Generate();
			playerLocation = dungeon.WalkableLocations[Rng.Next(dungeon.WalkableLocations.Count - 1)];
			// New light and visibility maps are made for each dungeon, so seen state from the last
			// dungeon is dropped.
			this.lightMap = new RogueLib.Common.Lighting.LightMap(new ShadowCastingFov());
			this.visibilityMap = new RogueLib.Common.Visibility.VisibilityMap(dungeon.Width, dungeon.Height, new ShadowCastingFov());

			UpdateLightingAndVisibility();
		}

		public void Draw()
		{
			Gl.glColor4f(1, 1, 1, 1);
			// Three passes follow, each under its own texture, because glBindTexture cannot be
			// called between glBegin and glEnd.
			Gl.glBindTexture(Gl.GL_TEXTURE_2D, this.tileMaps["Dungeon"].GlTextureName);
			Gl.glBegin(Gl.GL_QUADS);

			for(int y = clipRectangle.Top; y < clipRectangle.Bottom; y++)
				for(int x = clipRectangle.Left; x < clipRectangle.Right; x++)
				{
					if(visibilityMap[x, y].WasSeen)
					{
						int index = -1;
						// Wall is tile 0, closed door 9, open door 10; other seen tiles keep index
						// -1 and get no quad in this pass but still set the colour.
						if(this.dungeon[x, y] is WallTile) index = 0;
						if(this.dungeon[x, y] is ClosedDoorTile) index = 9;
						if(this.dungeon[x, y] is OpenDoorTile) index = 10;

						if(visibilityMap[x, y].IsVisible)
							SetGlColour(this.lightMap[x, y].Colour);
						else
							SetGlColour(fogOfWarColour);

						if(index >= 0)
							RenderTexturedQuad(x, y, index, tileMaps["Dungeon"]);
					}
				}

			Gl.glEnd();
			Gl.glColor4f(1, 1, 1, 1);
			Gl.glBindTexture(Gl.GL_TEXTURE_2D, this.tileMaps["Grounds"].GlTextureName);
			Gl.glBegin(Gl.GL_QUADS);
			
			foreach(Point p in this.dungeon.WalkableLocations)
				if(visibilityMap[p].WasSeen && clipRectangle.Contains(p) && !(this.dungeon[p] is OpenDoorTile))
				{
					if(visibilityMap[p].IsVisible)
						SetGlColour(this.lightMap[p].Colour);
					else
						SetGlColour(fogOfWarColour);

					RenderTexturedQuad(p.X, p.Y, 2, tileMaps["Grounds"]);
				}

			Gl.glColor4f(1, 1, 1, 1);
			Gl.glEnd();
			Gl.glBindTexture(Gl.GL_TEXTURE_2D, this.tileMaps["Humans"].GlTextureName);
			// Blending is on only for the player so the sprite's alpha shows the floor under it.
			Gl.glEnable(Gl.GL_BLEND);
			Gl.glBegin(Gl.GL_QUADS);

			SetGlColour(this.lightMap[playerLocation.X, playerLocation.Y].Colour);
			RenderTexturedQuad(playerLocation.X, playerLocation.Y, 0, tileMaps["Humans"]);

			Gl.glEnd();
			Gl.glDisable(Gl.GL_BLEND);

		}

		static void SetGlColour(Color colour)
		{
			// Maps each 0-255 channel to 0..1 for OpenGL, e.g. 255 to 1.0.
			Gl.glColor4f((float)colour.R / 255, (float)colour.G / 255, (float)colour.B / 255, (float)colour.A / 255);
		}

		void RenderTexturedQuad(int x, int y, int tileIndex, TileMap tileMap)
		{
			RectangleF textureRect = tileMap.GetTextureRectangle(tileIndex);
			Rectangle displayRect = GetDisplayRectangle(x, y);

			// Corners are emitted clockwise from the top-left, pairing each texture coordinate
			// with the matching screen corner.
			Gl.glTexCoord2f(textureRect.Left, textureRect.Top);
			Gl.glVertex2i(displayRect.Left, displayRect.Top);

			Gl.glTexCoord2f(textureRect.Right, textureRect.Top);
			Gl.glVertex2i(displayRect.Right, displayRect.Top);

			Gl.glTexCoord2f(textureRect.Right, textureRect.Bottom);
			Gl.glVertex2i(displayRect.Right, displayRect.Bottom);

			Gl.glTexCoord2f(textureRect.Left, textureRect.Bottom);
			Gl.glVertex2i(displayRect.Left, displayRect.Bottom);
		}

		public Rectangle GetDisplayRectangle(int x, int y)
		{
			// Tile x=61 with clip left 0 gives (61 - 0 + 1) * 16 = 992 pixels, and the quad ends
			// at 1008, inside the 1024-pixel window.
			return new Rectangle((x - clipRectangle.Left + viewRectangle.Left) * this.tileSize.Width,
				(y - clipRectangle.Top + viewRectangle.Top) * this.tileSize.Height,
				tileSize.Width, tileSize.Height);
		}

		void UpdateClipRectangle()
		{
			// The window reaches a full view height each way from the player. For player y=10 in a
			// 46-high dungeon, top is -36, so bottom is 56 + 36 = 92; top is set to 0 and bottom
			// is capped at 46.
			int top = playerLocation.Y - viewRectangle.Height;
			int bottom = playerLocation.Y + viewRectangle.Height;
			int left, right;

			if(top < 0)
			{
				bottom += Math.Abs(top);
				top = 0;
			}

			if(bottom > dungeon.Height)
			{
				bottom = dungeon.Height;
			}

			left = playerLocation.X - viewRectangle.Width;
			right = playerLocation.X + viewRectangle.Width;

			if(left < 0)
			{
				right += Math.Abs(left);
				left = 0;
			}

			// Width is handled the same way as height: a negative left edge is moved to the right
			// edge, and the right edge is then capped at the dungeon width.
			if(right > dungeon.Width)
				right = dungeon.Width;

			clipRectangle = new Rectangle(left, top, right - left, bottom - top);
		}
	}
}
