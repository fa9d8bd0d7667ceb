/*
 * Runs DisplayDiagWrapper.RunDisplayTest on the test thread while a helper thread watches
 * Module1.gWndHandle and reacts to each new test window. Depending on the test, it posts key or
 * click messages, calls SetCancel, samples pixels or does nothing. Afterwards each test checks the
 * returned pass value and the outcome getters. Because the flags and gWndHandle are static in
 * Module1, each run first clears gWndHandle.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using DisplayDiagEvents;
using Xunit;

// The tests share Module1's static state (the flags, gWndHandle, the timeout), so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class DisplayDiagWrapperTests
{
	private const uint WM_KEYDOWN = 256u;
	private const uint WM_CHAR = 258u;
	private const uint WM_SYSKEYDOWN = 260u;
	private const uint WM_LBUTTONDOWN = 513u;
	private const uint WM_RBUTTONDOWN = 516u;

	[DllImport("user32.dll")]
	private static extern int IsWindow(nint hWnd);

	[DllImport("gdi32.dll")]
	private static extern uint GetPixel(HDC__* hdc, int x, int y);

	// Runs the display test on this thread while a helper thread hands each new test screen to onScreen.
	private static bool RunWithHelper(DisplayDiagWrapper wrapper, Action<int, nint> onScreen)
	{
		// Clearing the handle first keeps a window left over from an earlier test from being taken
		// as screen 0 of this run.
		Module1.gWndHandle = null;
		bool done = false;
		var helper = new Thread(() =>
		{
			nint seen = 0;
			int screen = 0;
			// The helper reports a screen once, when gWndHandle changes to a new nonzero value,
			// numbering screens from 0 in the order it sees them.
			while (!Volatile.Read(ref done))
			{
				nint current = (nint)Module1.gWndHandle;
				if (current != 0 && current != seen)
				{
					seen = current;
					onScreen(screen++, current);
				}
				Thread.Sleep(20);
			}
		});
		helper.Start();
		try
		{
			return wrapper.RunDisplayTest();
		}
		finally
		{
			// Stopping and joining the helper in finally means it no longer touches the wrapper or
			// posts messages once this returns, even if RunDisplayTest throws.
			Volatile.Write(ref done, true);
			helper.Join();
		}
	}

	private static void Post(nint window, uint message)
	{
		// Posting queues the message without blocking the helper. wParam and lParam are zero.
		Module1.PostMessageW((HWND__*)window, message, 0uL, 0L);
	}

	private static void AssertNoOutcomeFlag(DisplayDiagWrapper wrapper)
	{
		Assert.False(wrapper.GetRepairCancel());
		Assert.False(wrapper.GetRepairFailed());
		Assert.False(wrapper.GetIncorrectEntry());
		Assert.False(wrapper.GetRepairTimeout());
	}

	[Fact]
	public void Create_and_dispose_free_the_test_event_and_the_display_info()
	{
		var wrapper = new DisplayDiagWrapper();
		Assert.True(wrapper.DisplayTest != null);
		wrapper.displayInfo = (DISPLAY_DEVICE_INFO*)Module1.AllocateBuffer(2uL * (ulong)sizeof(DISPLAY_DEVICE_INFO));
		wrapper.displayCount = 2;

		wrapper.Dispose();

		Assert.True(wrapper.DisplayTest == null);
		Assert.True(wrapper.displayInfo == null);
		Assert.Equal(0, wrapper.GetDisplayCount());
		// After the pointers are cleared, a second Dispose must not throw.
		wrapper.Dispose();
	}

	[Fact]
	public void SetTestResult_writes_the_result_text()
	{
		using var wrapper = new DisplayDiagWrapper();
		wrapper.SetTestResult(true);
		Assert.Equal("Display Test Passed", wrapper.TestResults);
		wrapper.SetTestResult(false);
		Assert.Equal("Display Test Failed", wrapper.TestResults);
	}

	[Fact]
	public void Test_passes_when_each_screen_is_closed_by_a_key_or_a_click_and_not_by_SetCancel_false()
	{
		using var wrapper = new DisplayDiagWrapper();
		wrapper.TimeoutValue(20000u);
		// One closing message for each of screens 0 to 5. A seventh screen would index past the
		// end of this array.
		uint[] closers = { WM_KEYDOWN, WM_CHAR, WM_SYSKEYDOWN, WM_LBUTTONDOWN, WM_RBUTTONDOWN, WM_KEYDOWN };
		bool stayedOpen = false;

		bool passed = RunWithHelper(wrapper, (screen, window) =>
		{
			if (screen == 0)
			{
				// SetCancel(false) must not close the screen. After 300 ms the same window must
				// still exist and still be the current handle.
				wrapper.SetCancel(false);
				Thread.Sleep(300);
				stayedOpen = IsWindow(window) != 0 && Module1.gWndHandle == (HWND__*)window;
			}
			Post(window, closers[screen]);
		});

		Assert.True(passed);
		Assert.True(stayedOpen);
		AssertNoOutcomeFlag(wrapper);
	}

	[Fact]
	public void Test_times_out_on_the_first_screen_when_nobody_answers()
	{
		using var wrapper = new DisplayDiagWrapper();
		wrapper.TimeoutValue(300u);
		int screens = 0;

		// With nobody answering, the first screen runs out its 300 ms timeout and no second screen
		// appears.
		bool passed = RunWithHelper(wrapper, (screen, window) => screens++);

		Assert.False(passed);
		Assert.True(wrapper.GetRepairTimeout());
		Assert.False(wrapper.GetRepairCancel());
		Assert.Equal(1, screens);
	}

	[Fact]
	public void SetCancel_true_from_another_thread_cancels_the_test()
	{
		using var wrapper = new DisplayDiagWrapper();
		wrapper.TimeoutValue(20000u);
		int screens = 0;

		bool passed = RunWithHelper(wrapper, (screen, window) =>
		{
			screens++;
			wrapper.SetCancel(true);
		});

		Assert.False(passed);
		Assert.True(wrapper.GetRepairCancel());
		Assert.False(wrapper.GetRepairTimeout());
		// A cancelled run must leave gWndHandle cleared.
		Assert.True(Module1.gWndHandle == null);
		Assert.Equal(1, screens);
	}

	[Fact]
	public void A_timeout_of_zero_is_an_incorrect_entry_and_shows_no_screen()
	{
		using var wrapper = new DisplayDiagWrapper();
		wrapper.TimeoutValue(0u);
		Module1.gWndHandle = null;

		Assert.False(wrapper.RunDisplayTest());
		Assert.True(wrapper.GetIncorrectEntry());
		Assert.False(wrapper.GetRepairTimeout());
		Assert.True(Module1.gWndHandle == null);
	}

	[Fact]
	public void Vesa_screen_shows_the_gradient_bands_the_boxes_and_a_black_background()
	{
		using var wrapper = new DisplayDiagWrapper();
		wrapper.TimeoutValue(20000u);
		int width = Module1.GetSystemMetrics(0);
		int height = Module1.GetSystemMetrics(1);
		// A band is an eighth of the screen height. For example, at 1920x1080 the band is 135,
		// boxLeft is 480*0.25 = 120 and boxBottom is 130*2+405 = 665.
		int band = height / 8;
		int boxLeft = (int)(width / 4 * 0.25);
		int boxBottom = (band - 5) * 2 + band * 3;
		var pixels = new uint[5];

		bool passed = RunWithHelper(wrapper, (screen, window) =>
		{
			if (screen == 5)
			{
				// The one-second wait gives the screen time to paint before it is sampled.
				Thread.Sleep(1000);
				HDC__* hdc = Module1.GetDC((HWND__*)window);
				for (int i = 0; i < 3; i++)
				{
					pixels[i] = GetPixel(hdc, width * 3 / 4, band * i + band / 2);
				}
				pixels[3] = GetPixel(hdc, boxLeft + 5, boxBottom);
				pixels[4] = GetPixel(hdc, width / 2, height - band / 2);
				Module1.ReleaseDC((HWND__*)window, hdc);
			}
			Post(window, WM_LBUTTONDOWN);
		});

		Assert.True(passed);
		for (int i = 0; i < 3; i++)
		{
			// GetPixel returns red in the low byte, green in the next and blue in bits 16 to 23.
			// So band i must be strong in channel i (red, green, blue) and weak in the other two.
			uint[] rgb = { pixels[i] & 255u, (pixels[i] >> 8) & 255u, (pixels[i] >> 16) & 255u };
			Assert.True(rgb[i] > 128u && rgb[(i + 1) % 3] < 64u && rgb[(i + 2) % 3] < 64u, $"band {i}: {pixels[i]:X6}");
		}
		// 16777215 is white, the box edge at (boxLeft+5, boxBottom). The bottom band's centre must
		// be black.
		Assert.Equal(16777215u, pixels[3]);
		Assert.Equal(0u, pixels[4]);
	}
}
