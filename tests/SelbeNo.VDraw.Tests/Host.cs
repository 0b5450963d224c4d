// Test host: a Form that docks the control as a host program does, and drawings the tests write themselves.
using System;
using System.IO;
using System.Windows.Forms;
using SelbeNo.VDraw;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelbeNo.VDraw.Tests
{
    public sealed class Host : IDisposable
    {
        public readonly Form Form = new Form { Width = 1200, Height = 800 };
        public readonly VDrawCommonControl Viewer = new VDrawCommonControl { Dock = DockStyle.Fill };

        public Host()
        {
            Form.Controls.Add(Viewer);
            Form.Show();
            Pump();
        }

        /// <summary>Lets the message loop deliver what was posted (toolbar commands, paints).</summary>
        public static void Pump()
        {
            for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        /// <summary>Writes a drawing in the stand-in's JSON format and returns its path.</summary>
        public static string Drawing(string json, string extension = ".dwg")
        {
            string path = Path.Combine(Path.GetTempPath(), "vdraw-test-" + Guid.NewGuid().ToString("N") + extension);
            File.WriteAllText(path, json);
            return path;
        }

        public const string Plan = @"{ ""Layers"": [ {""Name"":""0""}, {""Name"":""Walls""}, {""Name"":""Notes""} ],
  ""Blocks"": [ {""Name"":""Door"",""Entities"":[ {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[900,0]} ]} ],
  ""Model"": {""Entities"":[
    {""type"":""Line"",""Layer"":""Walls"",""StartPoint"":[0,0],""EndPoint"":[5000,0]},
    {""type"":""Polyline"",""Layer"":""Walls"",""VertexList"":[[0,0],[5000,0],[5000,4000],[0,4000],[0,0]],
     ""XProperties"":{""基本信息"":""--------"",""#guid"":""g-1"",""#category"":""墙"",""#name"":""外墙""}},
    {""type"":""Text"",""Layer"":""Notes"",""InsertionPoint"":[2500,2000],""TextString"":""客厅"",""Height"":300},
    {""type"":""Insert"",""Block"":""Door"",""InsertionPoint"":[1000,0]} ]},
  ""Layouts"": [ {""Name"":""Layout1"",""Entities"":[ {""type"":""Text"",""InsertionPoint"":[10,5],""TextString"":""一层平面图"",""Height"":5} ]} ] }";

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }
}
