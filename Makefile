PageServer.exe: src/*.cs
	mcs -r:System.Windows.Forms -out:PageServer.exe src/*.cs

test: PageServer.exe
	bash tests/run.sh
