using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the way the example does, on a reset engine, and plays through its typed
/// commands. WWW requests go to a closed port on 127.0.0.1 unless a test points them elsewhere.
/// </summary>
public abstract class Game {
	protected Game() {
		Host.Reset();
		Scenes.Register();
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		HttpClient.DefaultProxy = new WebProxy("http://" + closed.LocalEndpoint);
		closed.Stop();
	}

	protected static void Do(params string[] commands) {
		foreach (string command in commands) {
			Program.Execute(command);
		}
	}

	protected static GameObject Object(string name) => Host.Objects.First(o => o.name == name);

	// Angles are compared modulo 360.
	protected static void Near(double expected, double actual) {
		Assert.True(Math.Abs(Math.IEEERemainder(actual - expected, 360)) < 0.01, $"expected {expected}, got {actual}");
	}
}
