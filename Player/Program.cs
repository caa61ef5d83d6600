/*
 * Parses the optional channel and screen-size arguments. Then it sets the screen, registers the
 * scenes for that channel, loads the first scene, steps one frame, prints the screen as text and
 * passes console input to ConsoleHost.Run until quit or end of input.
 */
using System;
using UnityEngine;

/// <summary>
/// 启动程序：注册游戏场景，加载第一个场景，然后从控制台读取命令
/// dotnet run --project Player -- [--channel NAME] [--screen WIDTHxHEIGHT]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        EChannelType channel = EChannelType.None;
        int width = 750;
        int height = 1334;
        for (int i = 0; i < args.Length; i++)
        {
            // The next argument is read ahead for both options. Past the end it is empty, which
            // fails both checks and ends in the usage message.
            string value = i + 1 < args.Length ? args[i + 1] : "";
            string[] size = value.Split('x');
            // Enum.TryParse also accepts plain numbers such as 99, so IsDefined rejects values
            // that name no channel. Any unknown flag or bad value returns exit code 2.
            if (args[i] == "--channel" && Enum.TryParse(value, out channel) && Enum.IsDefined(channel))
            {
                i++;
            }
            else if (args[i] == "--screen" && size.Length == 2 && int.TryParse(size[0], out width) && int.TryParse(size[1], out height))
            {
                // For example, "--screen 800x600" splits into 800 and 600, sets width and height,
                // and skips the value.
                i++;
            }
            else
            {
                Console.Error.WriteLine("Usage: Player [--channel NAME] [--screen WIDTHxHEIGHT]");
                return 2;
            }
        }

        ConsoleHost.SetScreen(width, height);
        Scenes.Register(channel);
        ConsoleHost.LoadScene(Scenes.FirstScene(channel));
        // One frame is stepped so that the first printed screen shows the scene after it has run
        // once.
        ConsoleHost.Step();
        Console.Write(ConsoleHost.ScreenText());
        ConsoleHost.Run(Console.In);
        return 0;
    }
}
