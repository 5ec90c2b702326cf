/*
 * End-to-end tests that start the example app through Scene and check the text printed for each
 * screen. Each test sends clicks, drags, slides, touches and typed text, then picks screens by
 * index. Index 0 is the start screen and index i is the screen after the i-th command, so every
 * index below counts commands. Several tests repeat a run under a decimal-comma locale to check
 * that models still load and export, with only the printed numbers changing. Tests share only the
 * files they write, and they run one after another.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class JobTests {
	/// <summary>
	/// The default figure as printed at start, after a Female load and after a failed Open. The
	/// counts 37 and 70 are checked again against the exported file.
	/// </summary>
	const string FemaleFigure = "mesh 'Figure': 37 vertices, 70 triangles, bounds (-0.19, 0.00, -0.17)..(0.19, 1.65, 0.17)";
	// The same bounds as a device that writes a decimal comma shows them.
	const string FemaleBoundsWithComma = "bounds (-0,19, 0,00, -0,17)..(0,19, 1,65, 0,17)";

	[Fact]
	public void StartShowsMenuFigureAndDataPath() {
		// With no commands, the single screen is the start screen.
		string screen = Scene.Last();
		// The menu skin is sized by UIScale: 480 / 12.
		foreach (string button in new[] { "Female", "Male", "Open", "Export", "Credits" }) {
			Assert.Contains("button '" + button + "' font 40", screen);
		}
		// The start pose's yaw of 180 is the baseline that DragTurnsTheFigure turns from.
		Assert.Contains(FemaleFigure + ", angles (0.00, 180.00, 0.00)", screen);
		Assert.Contains("label '" + UnityEngine.Application.persistentDataPath + "'", screen);
		// The start screen is printed in a decimal-comma locale and must show the same figure,
		// formatted with commas.
		Assert.Contains(FemaleBoundsWithComma, Scene.RunIn("de_DE.UTF-8").Last());
	}

	[Fact]
	public void FemaleLoadsStepByStepIntoTheWindow() {
		// screens[1] follows "click Female" while loading is still in progress, and screens[2]
		// follows "wait 10" once loading has finished.
		string[] screens = Scene.Run("click Female", "wait 10");
		Assert.Contains("label 'File f_mlist is loading.'", screens[1]);
		// The quotes stop the loading label's own text from matching, so this only fails if a
		// Female button is still shown.
		Assert.DoesNotContain("'Female'", screens[1]);
		// 88 and 80..100 are the middle model's bust and the female set's min and max, the same
		// values RuleTests reads from the loader.
		Assert.Contains("slider 'Bust' = 88.00 (80.00..100.00)", screens[2]);
		Assert.Contains("label 'Bust: 88.00'", screens[2]);
		Assert.Contains("button 'Female'", screens[2]);
		Assert.Contains(FemaleFigure, screens[2]);
		// Loading under a comma locale must parse the data the same way, so the bounds match apart
		// from the separator.
		Assert.Contains(FemaleBoundsWithComma, Scene.RunIn("de_DE.UTF-8", "click Female", "wait 10").Last());
	}

	[Fact]
	public void MaleLoadsItsOwnSet() {
		string screen = Scene.Last("click Male", "wait 10");
		Assert.Contains("slider 'Bust' = 100.00 (90.00..112.00)", screen);
		Assert.Contains("slider 'Body Height' = 178.00 (165.00..190.00)", screen);
		Assert.Contains("..(0.23, 1.78, 0.19)", screen);
	}

	[Fact]
	public void SliderReshapesTheFigure() {
		// 120 is above the slider's top of 100, so the value is clamped and the label follows the
		// clamped value. The figure's z bound grows from 0.17 to 0.19.
		string screen = Scene.Last("click Female", "wait 10", "slide Bust 120");
		Assert.Contains("slider 'Bust' = 100.00", screen);
		Assert.Contains("label 'Bust: 100.00'", screen);
		Assert.Contains("..(0.19, 1.65, 0.19)", screen);
	}

	[Fact]
	public void DimensionBoxSitsAtTheRightEdge() {
		// The capture groups are the x and the width of the untitled window at y 0.
		Match box = Regex.Match(Scene.Last("click Female", "wait 10"), @"window '' \((\d+), 0, (\d+), \d+\)");
		Assert.True(box.Success);
		// x plus width must be exactly 480, so the box ends flush with the right edge.
		Assert.Equal(480, int.Parse(box.Groups[1].Value) + int.Parse(box.Groups[2].Value));
	}

	[Fact]
	public void UndoBringsBackThePreviousSetOnlyAfterAChange() {
		// screens[3] follows the slide and screens[4] follows the undo.
		string[] screens = Scene.Run("click Female", "wait 10", "slide Bust 100", "click undoButton");
		Assert.Contains("button 'undoButton'", screens[3]);
		Assert.Contains("slider 'Bust' = 88.00", screens[4]);
		Assert.Contains(FemaleFigure, screens[4]);
		Assert.DoesNotContain("button 'undoButton'", screens[4]);
		// Sliding to 88, the value already loaded, is not a change, so no undo button appears.
		Assert.DoesNotContain("button 'undoButton'", Scene.Last("click Female", "wait 10", "slide Bust 88"));
	}

	[Fact]
	public void ArrowHidesTheWindowAndViewCyclesTheCamera() {
		// Screens 3 to 7 follow the two arrows and the three view buttons in order.
		string[] screens = Scene.Run("click Female", "wait 10", "click leftArrow", "click rightArrow", "click lookFront", "click lookUp", "click lookDown");
		Assert.DoesNotContain("Parameter Dig", screens[3]);
		Assert.Contains("button 'rightArrow'", screens[3]);
		Assert.Contains("window 'Parameter Dig'", screens[4]);
		// Each view button sets a fixed camera position and angle. The three checks pin those
		// poses in click order.
		Assert.Contains("position (0.00, 0.30, -10.00), angles (344.00, 0.00, 0.00)", screens[5]);
		Assert.Contains("position (0.00, 1.70, -10.00), angles (19.00, 0.00, 0.00)", screens[6]);
		Assert.Contains("position (0.00, 1.00, -10.00), angles (0.00, 0.00, 0.00)", screens[7]);
	}

	[Fact]
	public void PhotoMeasuresHeightAndWidths() {
		// The screen after the k-th command is screens[k]: 3 camera on, 4 photo taken, 5
		// cancelled, 7 saved, 11 after Next, 14 after OK, 16 and 17 after the two part buttons,
		// and 18 after Confirm.
		string[] screens = Scene.Run("click Female", "wait 10", "click Read by photo", "click takePhotoBut", "click cancelPhotoBut",
			"click takePhotoBut", "click savePhotoBut", "type Step1: Enter body height(cm) 170",
			"drag 50 600 50 610", "drag 50 215 50 110", "click Next", "drag 440 50 340 50", "drag 50 50 140 50",
			"click OK", "drag 50 110 50 310", "click 9", "click 10", "click Confirm");
		// While the camera runs, the parameter window is hidden.
		Assert.Contains("image 'camera playing'", screens[3]);
		Assert.Contains("button 'takePhotoBut'", screens[3]);
		Assert.DoesNotContain("Parameter Dig", screens[3]);
		Assert.Contains("image 'camera paused'", screens[4]);
		Assert.Contains("button 'cancelPhotoBut'", screens[4]);
		Assert.Contains("image 'camera playing'", screens[5]);
		Assert.Contains("label 'Step1: Enter body height(cm)'", screens[7]);
		// 170 cm over 500 pixels between the height lines, then 200 pixels between the side lines.
		Assert.Contains("label 'Step3: Mark other body parts'", screens[11]);
		Assert.Contains("label 'Body Height: 170.00'", screens[11]);
		// The scale is 170 / 500 = 0.34 cm per pixel. The side lines at 340 and 140 are 200 pixels
		// apart, and 200 × 0.34 = 68.
		Assert.Contains("label 'Waist: 68.00'", screens[14]);
		// The inside leg is the 300 pixels between the height lines, one of them moved to the crotch.
		Assert.Contains("label 'Inside Leg: 102.00'", screens[16]);
		// The shoulder reuses the same 200-pixel side lines, so it also reads 68.
		Assert.Contains("label 'Shoulder: 68.00'", screens[17]);
		string last = screens[18];
		Assert.Contains("slider 'Body Height' = 170.00", last);
		// Only the text before the mesh line is searched, so the camera must be gone from the
		// interface.
		Assert.DoesNotContain("camera", last.Substring(0, last.IndexOf("mesh")));
		Assert.DoesNotContain("Draw Tools", last);
		// The figure's height bound of 1.70 follows the measured 170 cm.
		Assert.Contains("..(0.34, 1.70, 0.17)", last);
	}

	[Fact]
	public void PhotoNeedsANumberForTheHeight() {
		// "tall" is not a number, so Next shows the error and stays on step 1.
		string screen = Scene.Last("click Female", "wait 10", "click Read by photo", "click takePhotoBut", "click savePhotoBut",
			"type Step1: Enter body height(cm) tall", "click Next");
		Assert.Contains("label 'Please enter body height!'", screen);
		Assert.Contains("label 'Step1: Enter body height(cm)'", screen);
	}

	[Fact]
	public void OpenShowsAGoodObjFile() {
		string path = Path.Combine(Path.GetTempPath(), "triangle.obj");
		File.WriteAllText(path, "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n");
		string[] screens = Scene.Run("click Open", "type Please enter model file path: " + path, "click OK");
		// The path field opens with a preset path that the typed command replaces.
		Assert.Contains("text field 'Please enter model file path:' = '/sdcard/f1.obj'", screens[1]);
		// screens[3] follows OK. The file replaces the figure and the dialog closes.
		Assert.Contains("mesh 'Figure': 3 vertices, 1 triangles, bounds (0.00, 0.00, 0.00)..(1.00, 1.00, 0.00)", screens[3]);
		Assert.DoesNotContain("Please enter model file path:", screens[3]);
		// Texture and normal indices after slashes are passed over, and a square gives two triangles.
		File.WriteAllText(path, "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nf 1/1/1 2/2/2 3/3/3 4/4/4\n");
		// The same file path is rewritten and reopened in a fresh run.
		Assert.Contains("mesh 'Figure': 4 vertices, 2 triangles", Scene.Last("click Open", "type Please enter model file path: " + path, "click OK"));
	}

	[Fact]
	public void OpenPopsUpEachError() {
		string wrong = Path.Combine(Path.GetTempPath(), "wrong.obj");
		// The file defines one vertex but has a face naming six.
		File.WriteAllText(wrong, "v 0 0 0\nf 1 2 3 4 5 6\n");
		string missing = Path.Combine(Path.GetTempPath(), "missing.obj");
		// The delete makes sure the path does not exist before the run.
		File.Delete(missing);
		foreach (string[] pathAndMessage in new[] {
			new[] { "/sdcard/f1.txt", "/sdcard/f1.txt is an invalid path!" },
			new[] { missing, missing + " does not exists!" },
			new[] { wrong, wrong + " is wrong format!" } }) {
			// screens[3] follows OK and screens[4] follows Close.
			string[] screens = Scene.Run("click Open", "type Please enter model file path: " + pathAndMessage[0], "click OK", "click Close");
			Assert.Contains("box '" + pathAndMessage[1] + "'", screens[3]);
			// After each error, the previous figure stays loaded.
			Assert.Contains(FemaleFigure, screens[3]);
			Assert.DoesNotContain(pathAndMessage[1], screens[4]);
		}
	}

	[Fact]
	public void ExportWritesAFileThatOpensAgain() {
		string screen = Scene.Last("click Export");
		// The file name is /sdcard/ followed by eight digits, an underscore, six digits and .obj.
		// The label shows both the path and whether the file exists.
		string file = Regex.Match(screen, @"label 'File created: (/sdcard/\d{8}_\d{6}\.obj)'").Groups[1].Value;
		Assert.Contains("label '" + file + "'", screen);
		Assert.Contains("label 'File exists'", screen);
		string[] lines = File.ReadAllLines(file);
		// The counts match the 37 vertices and 70 triangles of the figure that was exported.
		Assert.Equal(37, lines.Count(l => l.StartsWith("v ")));
		Assert.Equal(70, lines.Count(l => l.StartsWith("f ")));
		Assert.Contains("mesh 'Figure': 37 vertices, 70 triangles", Scene.Last("click Open", "type Please enter model file path: " + file, "click OK"));
		// A device that writes a decimal comma still writes and reads the file with points.
		file = Regex.Match(Scene.RunIn("de_DE.UTF-8", "click Export").Last(), @"File created: (\S+\.obj)").Groups[1].Value;
		// No comma appears anywhere in the file, so the coordinates use points.
		Assert.DoesNotContain(",", File.ReadAllText(file));
		Assert.Contains(FemaleBoundsWithComma, Scene.RunIn("de_DE.UTF-8", "click Open", "type Please enter model file path: " + file, "click OK").Last());
	}

	[Fact]
	public void CreditsShowAndClose() {
		// screens[1] follows Credits and screens[2] follows Close.
		string[] screens = Scene.Run("click Credits", "click Close");
		Assert.Contains("label 'Created by Alex Sample.'", screens[1]);
		Assert.Contains("image 'SYNEVIA_Logo'", screens[1]);
		Assert.DoesNotContain("Created by", screens[2]);
	}

	[Fact]
	public void DragTurnsTheFigure() {
		// A 10-pixel drag to the right leaves the yaw 20 below the start's 180.
		Assert.Contains("angles (0.00, 160.00, 0.00)", Scene.Last("drag 100 400 110 400"));
	}

	[Fact]
	public void OneFingerMovesAndTwoFingersZoomWithinLimits() {
		// One finger moved by 5 shifts the camera x to 5. Two fingers moving apart then narrow the
		// field of view from 60 without moving the camera.
		string[] screens = Scene.Run("touch 100 100 5 0", "touch 100 100 -10 0 200 100 10 0", "touch 100 100 0 0 200 100 0 0");
		Assert.Contains("position (5.00, 1.00, -10.00), angles (0.00, 0.00, 0.00), field of view 60.0", screens[1]);
		// The pattern accepts any field of view from 10.0 to 59.9.
		Assert.Matches(@"position \(5.00, 1.00, -10.00\), .*field of view [1-5]\d\.\d", screens[2]);
		string[] pinches = Enumerable.Repeat("touch 100 100 -30 0 200 100 30 0", 10).ToArray();
		// Ten strong spreads stop at the lower limit of 5.
		Assert.Contains("field of view 5.0", Scene.Last(pinches));
		pinches = Enumerable.Repeat("touch 70 100 30 0 230 100 -30 0", 10).ToArray();
		// Fingers at 70 and 230 moving toward each other widen the view, which stops at the upper
		// limit of 100.
		Assert.Contains("field of view 100.0", Scene.Last(pinches));
	}
}
